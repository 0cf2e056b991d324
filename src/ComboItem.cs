/*
 * Pairs display text with an arbitrary value object, so list controls such as a ComboBox can show
 * the text while code reads the value back from the selected item.
 */
using System;

namespace PrzesunVAT
{
    public class ComboItem
    {
        private string _Text = String.Empty;
        private Object _Value = null;

        public ComboItem()
        {
        }

        public ComboItem(string text)
        {
            _Text = text;
        }

        public ComboItem(string text, Object val)
        {
            _Text = text;
            _Value = val;
        }

        public string Text
        {
            set { _Text = value; }
            get { return _Text; }
        }

        public Object Value
        {
            set { _Value = value; }
            get { return _Value; }
        }

        /// <summary>
        /// List controls display this string.
        /// </summary>
        public override string ToString()
        {
            return _Text;
        }
    }

}

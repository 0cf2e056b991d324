using System;
using System.Drawing;
using System.Globalization;

namespace Sirius
{
    /// <summary>
    /// Date column of a GridView, shown in StringFormat under Culture.
    /// </summary>
    public class DateColumn : TextColumn
    {
        public DateColumn(GridView gv, Font font) : base(gv, font)
        {
        }

        public string StringFormat
        {
            set { this.Format = value; }
            get { return this.Format; }
        }

        public CultureInfo Culture
        {
            set { this.FormatInfo = value; }
            get { return (CultureInfo)this.FormatInfo; }
        }
    }
}

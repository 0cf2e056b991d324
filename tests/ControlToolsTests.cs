/*
 * These tests call ControlTools' event handlers directly on a new TextBox instead of typing into a
 * window. A key-press handler is judged by whether it sets Handled and by the KeyChar it leaves. A
 * leave handler is judged by the text it leaves in the box. A few text and path helpers are
 * checked alongside.
 */
using System;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;

namespace PrzesunVAT.Tests
{
    public class ControlToolsTests
    {
        // Returns the key as it would be typed, or null when the handler refuses it.
        static string Klawisz(KeyPressEventHandler handler, string tekst, char c)
        {
            TextBox tb = new TextBox();
            tb.Text = tekst;
            KeyPressEventArgs e = new KeyPressEventArgs(c);
            handler(tb, e);
            // A refused key gives null and an accepted one gives its KeyChar, which can differ
            // from the key typed when the handler rewrites it.
            return e.Handled ? null : e.KeyChar.ToString();
        }

        static string Opusc(EventHandler handler, string tekst)
        {
            TextBox tb = new TextBox();
            tb.Text = tekst;
            handler(tb, EventArgs.Empty);
            return tb.Text;
        }

        [Test]
        public void KeyPressRefusesWhatDoesNotFit()
        {
            // Characters the plain text handler is expected to refuse; the second Assert argument
            // names the failing one.
            foreach (char c in "%&';[")
                Assert.IsNull(Klawisz(ControlTools.TextBox_KeyPress, "", c), c.ToString());
            Assert.AreEqual("a", Klawisz(ControlTools.TextBox_KeyPress, "", 'a'));

            Assert.AreEqual("7", Klawisz(ControlTools.Long_KeyPress, "1", '7'));
            // Backspace must pass for whole numbers so that digits can be deleted.
            Assert.AreEqual("\b", Klawisz(ControlTools.Long_KeyPress, "1", '\b'));
            Assert.IsNull(Klawisz(ControlTools.Long_KeyPress, "1", '-'));
            Assert.IsNull(Klawisz(ControlTools.Long_KeyPress, "1", 'x'));

            // While the text has no separator, both '.' and ',' are expected to come out as a
            // comma. Once "1,2" holds one, a second separator of either kind is refused.
            Assert.AreEqual(",", Klawisz(ControlTools.Double_KeyPress, "12", '.'));
            Assert.AreEqual(",", Klawisz(ControlTools.Double_KeyPress, "12", ','));
            Assert.IsNull(Klawisz(ControlTools.Double_KeyPress, "1,2", '.'));
            Assert.IsNull(Klawisz(ControlTools.Double_KeyPress, "1,2", ','));
            Assert.IsNull(Klawisz(ControlTools.Double_KeyPress, "1,2", '-'));
            Assert.AreEqual("5", Klawisz(ControlTools.Double_KeyPress, "1,2", '5'));
        }

        [Test]
        public void LeaveKeepsOnlyNumbers()
        {
            Assert.AreEqual("12", Opusc(ControlTools.Long_Leave, " 12 "));
            // Eleven digits and text of only spaces are both expected to leave the box empty;
            // surrounding spaces around a valid number are trimmed.
            Assert.AreEqual("", Opusc(ControlTools.Long_Leave, "99999999999"));
            Assert.AreEqual("", Opusc(ControlTools.Long_Leave, "  "));
            Assert.AreEqual("1,5", Opusc(ControlTools.Double_Leave, "1,5 "));
            // Two commas make no number, so the text is cleared.
            Assert.AreEqual("", Opusc(ControlTools.Double_Leave, "1,5,5"));
        }

        [Test]
        public void TextHelpers()
        {
            // TrimAll is expected to drop ordinary and non-breaking spaces anywhere in the text
            // but keep the tab.
            Assert.AreEqual("1234\t5", ControlTools.TrimAll(" 12 34\u00a0\t5"));

            TextBox tb = new TextBox();
            tb.Text = "KFS";
            ControlTools.TextBox_Enter(tb, EventArgs.Empty);
            // On enter the handler is expected to select the whole text.
            Assert.AreEqual("KFS", tb.SelectedText);

            string dir = ControlTools.GetUserDataPath();
            // The path must end with the program's folder and a backslash, and the folder must
            // exist once the call returns.
            Assert.IsTrue(dir.EndsWith(@"PrzesunVAT\") && Directory.Exists(dir));
        }
    }
}

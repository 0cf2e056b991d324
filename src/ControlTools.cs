using System;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;

namespace PrzesunVAT
{
	/// <summary>
	/// Static control and string manupulation tools.
	/// </summary>
	public class ControlTools
	{
		/// <summary>
		/// General Registry key of the application.
		/// </summary>
		public static string AppRegistryKey = @"SOFTWARE\FENVEREN\PrzesunVAT";
		/// <summary>
		/// Main application sign
		/// </summary>
		public static string SymbolZest = "PrzesunVAT";

		/// <summary>
		/// Selects all text in control. Should be attached as Enter action of control.
		/// </summary>
		/// <param name="sender">Control to be selected.</param>
		/// <param name="e">Unused.</param>
		public static void TextBox_Enter(object sender, EventArgs e)
		{
			((TextBox)sender).Select(0, ((TextBox)sender).Text.Length);
		}

		/// <summary>
		/// Forbids entering special characters in the control. Should be attached as PutChar action of textbox.
		/// </summary>
		/// <param name="sender">Control.</param>
		/// <param name="e">Pressed key.</param>
		public static void TextBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Characters that would end or break a quoted text value; a key in this list is
			// swallowed by setting Handled.
			bool fl = false;
			switch (e.KeyChar)
			{
				case '%':
				case '&':
				case '\'':
				case ';':
				case '[':
					fl = true;
					break;
			}
			e.Handled = fl;
		}

		/// <summary>
		/// Forbids characters which parse Int32 before entry is finished (Leave). Should be attached as PutChar action of textbox.
		/// </summary>
		/// <param name="sender">Control.</param>
		/// <param name="e">Pressed key.</param>
		public static void Long_KeyPress(object sender, KeyPressEventArgs e)
		{
			bool fl = false;
			// Code 8 is Backspace and must stay allowed so digits can be deleted. The minus sign
			// is rejected too, so only non-negative whole numbers can be typed; pasted text still
			// reaches Long_Leave.
			if ((e.KeyChar < '0' && e.KeyChar != 8) ||
				 e.KeyChar > '9')
				fl = true;
			e.Handled = fl;
		}

		/// <summary>
		/// Clears incorrect Int32 entry when it losts focus (Leave). Should be attached as Leave action of textbox.
		/// </summary>
		/// <param name="sender">Control.</param>
		/// <param name="e">Unused.</param>
		public static void Long_Leave(object sender, EventArgs e)
		{
			string tekst = ((TextBox)sender).Text;
			Int32 val = 0;
			// Trimming first lets " 12 " pass; text that is empty after trimming is kept as empty
			// rather than turned into 0.
			tekst = tekst.Trim();
			// A non-empty value that does not fit Int32, such as a digit string longer than ten
			// characters, is wiped instead of being truncated.
			if (tekst.Length > 0 && !Int32.TryParse(tekst, out val))
				tekst = string.Empty;
			((TextBox)sender).Text = tekst;
		}

		/// <summary>
		/// Clears incorrect Double entry when it losts focus (Leave). Should be attached as Leave action of textbox.
		/// </summary>
		/// <param name="sender">Control.</param>
		/// <param name="e">Unused.</param>
		public static void Double_Leave(object sender, EventArgs e)
		{
			string tekst = ((TextBox)sender).Text;
			Double val = 0;
			tekst = tekst.Trim();
			// Double.TryParse uses the current culture, so the comma that Double_KeyPress inserts
			// only parses where comma is the decimal separator.
			if (tekst.Length > 0 && !Double.TryParse(tekst, out val)) 
				tekst = string.Empty;
			((TextBox)sender).Text = tekst;
		}

		/// <summary>
		/// Forbids characters which parse Double before entry is finished (Leave). Should be attached as PutChar action of textbox.
		/// </summary>
		/// <param name="sender">Control.</param>
		/// <param name="e">Pressed key.</param>
		public static void Double_KeyPress(object sender, KeyPressEventArgs e)
		{
			bool fl = false;
			string tekst = ((TextBox)sender).Text.Trim();
			double val = 0;
			switch (e.KeyChar)
			{
				// A dot is rewritten to a comma so the number keypad dot gives the decimal
				// separator. It is refused when a comma already exists or the current text does
				// not parse, which keeps at most one separator.
				case '.': //zamiana kropki na przecinek
					if (tekst.IndexOf(',') < 0)
					{
						if (tekst.Length > 0 && !Double.TryParse(tekst, out val))
							fl = true;
						else
							e.KeyChar = ',';
					}
					else
						fl = true;
					break;
				case ',': //pole może mieć tylko jeden przecinek
					if (tekst.IndexOf(',') < 0)
					{
						if (tekst.Length > 0 && !Double.TryParse(tekst, out val))
							fl = true;
					}
					else
						fl = true;
					break;
				// The minus sign falls through to the digit check and is refused, so only
				// non-negative values can be entered.
				case '-': //na razie nie pozwane na ujemne wartości
				default:
					if ((e.KeyChar < '0' && e.KeyChar != 8) || e.KeyChar > '9') //litery
						fl = true;
					break;
			}
			e.Handled = fl;
		}

		/// <summary>
		/// Removes whitespaces from string.
		/// </summary>
		/// <param name="tekst">Original string.</param>
		public static string TrimAll(string tekst)
		{
			string wynik = string.Empty;
			for (int i = 0; i < tekst.Length; i++)
			{
				// IsSeparator drops spaces and line or paragraph separators only; tabs and
				// newlines are control characters and stay in the result.
				if (!Char.IsSeparator(tekst, i))
					wynik = wynik + tekst[i];
			}
			return wynik;
		}

		/// <summary>
		/// Returns per-user directory for data. Directory is created at need.
		/// </summary>
		public static string GetUserDataPath()
		{
			string dir = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
			// The trailing backslash makes the returned path end with a separator, so callers can
			// append a file name directly.
			dir = Path.Combine(dir, @"FENVEREN\" + ControlTools.SymbolZest + @"\");
			if (!Directory.Exists(dir))
				Directory.CreateDirectory(dir);
			return dir;
		}

	}
}

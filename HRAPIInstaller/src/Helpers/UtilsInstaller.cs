/*
 * Appends a line of text in a chosen colour to a RichTextBox log, restores its default colour and
 * scrolls to the end; empty text is ignored.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace HR.API.Installer.Helpers;
public static class UtilsInstaller
{
	public static void WriteToConsole(string text, Color color, RichTextBox txtConsole)
	{
		if (string.IsNullOrEmpty(text))
			return;

		txtConsole.SelectionStart = txtConsole.TextLength;
		txtConsole.SelectionLength = 0;

		txtConsole.SelectionColor = color;
		txtConsole.AppendText(text + Environment.NewLine);
		txtConsole.SelectionColor = txtConsole.ForeColor;
		txtConsole.ScrollToCaret();

	}



}

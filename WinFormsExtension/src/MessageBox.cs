/*
 * Static wrappers around the Windows Forms message box that pass AppName as the caption of every
 * box. Each wrapper picks a default icon for its kind of message: exclamation for plain messages,
 * question for questions, asterisk for information and hand for errors. One Show overload lets the
 * caller choose the icon instead. The Formated variants run the text through string.Format with
 * the given arguments, then hand the result to Show or ShowQuestion.
 */
using System.Diagnostics.CodeAnalysis;

namespace WinFormsExtension;

public static class MessageBox {
    /// <summary>
    /// Static, so one caption is shared by every box shown through this class.
    /// </summary>
    public static string? AppName {get;set;}

    public static DialogResult Show(string strText, IWin32Window? owner = null) {
        return System.Windows.Forms.MessageBox.Show(owner, strText, AppName,
        MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
    }

    /// <summary>
    /// A format item with no matching argument, like {1} with one argument, makes string.Format
    /// throw FormatException before any box appears.
    /// </summary>
    public static DialogResult ShowFormated(string strText, IWin32Window owner,
    params object[] args) {
        return Show(string.Format(strText, args), owner);
    }

    /// <summary>
    /// Always uses Yes and No buttons with the question icon.
    /// </summary>
    public static DialogResult ShowFormatedQuestion(string strText, IWin32Window owner,
    params object[] args) {
        return ShowQuestion(string.Format(strText, args), owner, MessageBoxButtons.YesNo);
    }

    public static DialogResult Show(string text, MessageBoxButtons buttons, IWin32Window? owner = null) {
        return System.Windows.Forms.MessageBox.Show(owner, text, AppName, buttons,
        MessageBoxIcon.Exclamation);
    }

    public static DialogResult Show(string text, MessageBoxButtons buttons,
    MessageBoxIcon icon, IWin32Window? owner = null) {
        return System.Windows.Forms.MessageBox.Show(owner, text, AppName, buttons, icon);
    }

    public static DialogResult Show(string text, MessageBoxIcon icon, IWin32Window? owner = null) {
        return System.Windows.Forms.MessageBox.Show(owner, text, AppName,
        MessageBoxButtons.OK, icon);
    }

    public static DialogResult ShowQuestion(string text, IWin32Window? owner = null,
    MessageBoxButtons buttons = MessageBoxButtons.YesNo) {
        return System.Windows.Forms.MessageBox.Show(owner, text, AppName, buttons,
        MessageBoxIcon.Question);
    }

    /// <summary>
    /// Asterisk is the same icon as MessageBoxIcon.Information.
    /// </summary>
    public static DialogResult ShowInformation(string text, IWin32Window? owner = null) {
        return System.Windows.Forms.MessageBox.Show(owner, text, AppName, MessageBoxButtons.OK,
        MessageBoxIcon.Asterisk);
    }

    /// <summary>
    /// Hand is the same icon as MessageBoxIcon.Error.
    /// </summary>
    public static DialogResult ShowError(string text, IWin32Window? owner = null) {
        return System.Windows.Forms.MessageBox.Show(owner, text, AppName,
             MessageBoxButtons.OK, MessageBoxIcon.Hand);
    }
}

/*
 * A modal dialog for editing a multiline comment: the caller sets CommentText, shows the dialog,
 * and reads CommentText back when the result is OK.
 */
using System;
using System.Windows.Forms;

namespace DataLib
{
    internal partial class EditCommentDialog
        : Form
    {
        #region Methods

        public EditCommentDialog()

        {
            InitializeComponent();
        }

        private void OnCancel(
            object sender,
            EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        private void OnOk(
            object sender,
            EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Reads and writes the text box directly, so its value is live while the dialog is open.
        /// </summary>
        public string CommentText
        {
            get { return _autoScrollTextBox.Text; }
            set { _autoScrollTextBox.Text = value; }
        }

        #endregion
    }
}

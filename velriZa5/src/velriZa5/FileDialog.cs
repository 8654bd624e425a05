/*
 * Holds a pointer to a native dialog object that starts out null, and routes Release and both
 * disposal paths through jku.
 */
namespace velriZa5
{
    public abstract partial class FileDialog : System.IDisposable
    {
        protected unsafe CFileDialog* m_pFileDialog;

        protected unsafe FileDialog()
        {
            m_pFileDialog = null;
        }

        private void Release()
        {
            jku();
        }

        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
        {
            // Both branches make the same jku call, so the disposing flag does not change the
            // outcome.
            if (disposing)
            {
                jku();
                return;
            }
            jku();
        }

        public void Dispose()
        {
            Dispose(true);
            // Runs after Dispose(true), so finalization is skipped once cleanup has happened.
            System.GC.SuppressFinalize(this);
        }
    }
}

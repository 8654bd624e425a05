namespace DataLib
{
    using System.Windows.Forms;

    /// <summary>
    /// Provides data for the <see cref="ExtraDataView.ExtraDataViewRowPrePaint"/> events.
    /// </summary>
    public class ExtraDataViewRowPrePaintEventArgs : System.ComponentModel.CancelEventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ExtraDataViewRowPrePaintEventArgs"/> class.
        /// </summary>
        /// <param name="tag">The additional argument associated with the event.</param>
        public ExtraDataViewRowPrePaintEventArgs(int tag)
        => Tag = tag;

        /// <summary>
        /// Gets the additional argument associated with the event.
        /// </summary>
        public int Tag
        {
            get;
        }
    }
}

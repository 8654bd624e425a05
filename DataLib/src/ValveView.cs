using System.Windows.Forms;
using WinFormsExtension;
using DataLib.Properties;

namespace DataLib
{
    /// <summary>
    /// Представление представляет собой таблицу участков с клапанами.
    /// </summary>
    public partial class ValveView : GridView
    {
        #region Fields

        #region Constants

        /// <summary>
        /// Индекс столбца cелений.
        /// </summary>
        public const int ColIndexNodes = 0;

        /// <summary>
        /// Индекс столбца типа клапана.
        /// </summary>
        public const int ColIndexType = 1;

        /// <summary>
        /// Индекс столбца коэффициента сопротивлению вентиля.
        /// </summary>
        public const int ColIndexW1 = 2;

        /// <summary>
        /// Индекс столбца коэффициента сопротивлению, характеризущий потери на разделение потока.
        /// </summary>
        public const int ColIndexW2 = 3;

        /// <summary>
        /// Индекс столбца коэффициента сопротивлению, характеризущий потери на слияние потоков.
        /// </summary>
        public const int ColIndexW3 = 4;

        /// <summary>
        /// Индекс столбца коэффициента сопротивлению, характеризущий потери при определенной степени открытия.
        /// </summary>
        public const int ColIndexWop = 5;

        /// <summary>
        /// Индекс столбца базы данных координат.
        /// </summary>
        public const int ColIndexDataBase = 6;

        /// <summary>
        /// Индекс столбца длины.
        /// </summary>
        public const int ColIndexLength = 7;

        /// <summary>
        /// Индекс столбца начального положения.
        /// </summary>
        public const int ColIndexVl1 = 8;

        /// <summary>
        /// Индекс столбца конечного положения.
        /// </summary>
        public const int ColIndexVl2 = 9;

        /// <summary>
        /// Индекс столбца начального положения.
        /// </summary>
        public const int ColIndexL1 = 10;

        /// <summary>
        /// Индекс столбца конечного положения.
        /// </summary>
        public const int ColIndexL2 = 11;

        /// <summary>
        /// Индекс столбца начального положения.
        /// </summary>
        public const int ColIndexL3 = 12;

        /// <summary>
        /// Индекс столбца конечного положения.
        /// </summary>
        public const int ColIndexL4 = 13;

        /// <summary>
        /// Индекс столбца вычислительной схемы.
        /// </summary>
        public const int ColIndexDesign = 14;

        /// <summary>
        /// Индекс столбца примечания.
        /// </summary>
        public const int ColIndexComment = 15;

        #endregion

        #endregion

        #region Constructing

        /// <summary>
        /// Инициализирует новый экземпляр <see cref="ValveView"/> класса.
        /// </summary>
        public ValveView( )
        {
            InitializeComponent( );
        }

		#endregion

        #region Methods

        #region Overridden

        /// <summary>
        /// The ColIndex constants must follow the order of Columns.AddRange in InitializeComponent,
        /// because both overrides switch on e.ColumnIndex and reordering the columns would route
        /// cells to the wrong handling.
        /// </summary>
        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
		{
			// Nothing is validated, and the base handler is not called, for the new row, while
			// ProcessEvents is false, or when the cell is not being edited.
			if ((e.RowIndex != NewRowIndex) && ProcessEvents && IsCurrentCellInEditMode)
                switch (e.ColumnIndex)
                {
                    case ColIndexDataBase:
                        base.OnCellValidating(e);
                        break;
                    // Design and Comment are free text and are accepted as typed.
                    case ColIndexDesign:
                    case ColIndexComment:
                        break;
                    default:
                        // Every other column that reaches validation must parse as a nullable
                        // float.
                        float? value = null;
                        ParseCellValidatingEventArgs<float?>(e, ref value);
                        break;
                }
		}

		protected override void OnCellBeginEdit(DataGridViewCellCancelEventArgs e)
		{
			// Only W1, W2, W3, DataBase, Design and Comment are edited in the cell. For every
			// other column, the inline edit is cancelled and OnEditByDialog receives the same
			// column and row.
			switch (e.ColumnIndex)
			{
				case ColIndexW1:
				case ColIndexW2:
				case ColIndexW3:
				case ColIndexDataBase:
				case ColIndexDesign:
				case ColIndexComment:
					base.OnCellBeginEdit(e);
					break;
				default:
					e.Cancel = true;
                    OnEditByDialog( e.ColumnIndex, e.RowIndex );
					break;
			}
		}

		#endregion

		#endregion
	}
}

/*
 * Builds a T grid in the first split panel, names it from T, and makes it MovementsView's master.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DataLib
{
	public class SupportViewControl<T> : SupportViewControlBase where T: SupportView, new()
	{ 	
		protected T view;

		public SupportViewControl()
		{
            InitializeComponent();
			ActiveView = view;
		}

		private void InitializeComponent()
		{
			((System.ComponentModel.ISupportInitialize)(splitContainer)).BeginInit();
			splitContainer.Panel1.SuspendLayout();
			splitContainer.SuspendLayout();
			view = new T();
			((System.ComponentModel.ISupportInitialize)(view)).BeginInit();
			SuspendLayout();
			MovementsView.MasterView = view;
			splitContainer.Panel1.Controls.Add(view);
			string typeName = typeof(T).Name;
			view.Name = char.ToLower(typeName[0]) + typeName.Substring(1);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			Name = typeName + "Control";
			splitContainer.Panel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(splitContainer)).EndInit();
			splitContainer.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(view)).EndInit();
			ResumeLayout(false);

		}

	}
}

/*
 * Wraps a single grid view of type T in a control, building it during initialization and then
 * making it the active view.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DataLib
{
    public class SingleViewControl<T> : GridViewControl
        where T : GridView, new()
    {
        private IContainer components;
        protected T view;

        public SingleViewControl()
        {
            InitializeComponent();
            // Must follow InitializeComponent, because view is null until that call creates it.
            ActiveView = view;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                components?.Dispose();
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            components = new Container();
            view = new T();
            ((ISupportInitialize)view).BeginInit();
            SuspendLayout();
            view.Location = new System.Drawing.Point(0, 0);
            string typeName = typeof(T).Name;
            view.Name = char.ToLower(typeName[0]) + typeName.Substring(1);
            view.TabIndex = 0;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(view);
            Name = typeof(T).Name + "Control";
            ((ISupportInitialize)view).EndInit();
            ResumeLayout(false);

        }
    }
}

namespace SeldeTro
{
    public partial class DataGrid1
    {
        private static unsafe void FillInitializeComponentCalls()
        {
            InitializeComponentCalls = new nint[]
            {
                (nint)(delegate*<Syncfusion.WinForms.DataGrid.SfDataGrid>)(&NewDataGrid),
                (nint)(delegate*<DataGrid1, Syncfusion.WinForms.DataGrid.SfDataGrid>)(&GetDataGridField),
                (nint)(delegate*<System.ComponentModel.ISupportInitialize, void>)(&BeginGridInit),
                (nint)(delegate*<System.Windows.Forms.Control, void>)(&SuspendControlLayout),
                (nint)(delegate*<System.Windows.Forms.Control, string, void>)(&SetAccessibleName),
                (nint)(delegate*<Syncfusion.WinForms.DataGrid.SfDataGrid, bool, void>)(&SetAllowDraggingColumns),
                (nint)(delegate*<Syncfusion.WinForms.DataGrid.SfDataGrid, bool, void>)(&SetDesignerAllowEditing),
                (nint)(delegate*<Syncfusion.WinForms.DataGrid.SfDataGrid, bool, void>)(&SetAllowFiltering),
                (nint)(delegate*<Syncfusion.WinForms.DataGrid.SfDataGrid, bool, void>)(&SetAllowGrouping),
                (nint)(delegate*<Syncfusion.WinForms.DataGrid.SfDataGrid, bool, void>)(&SetAllowResizingColumns),
                (nint)(delegate*<Syncfusion.WinForms.DataGrid.SfDataGrid, bool, void>)(&SetAllowResizingHiddenColumns),
                (nint)(delegate*<Syncfusion.WinForms.DataGrid.SfDataGrid, bool, void>)(&SetAutoGenerateColumns),
                (nint)(delegate*<System.Drawing.Color>)(&GetGridWindowColor),
                (nint)(delegate*<System.Windows.Forms.Control, System.Drawing.Color, void>)(&SetGridBackColor),
                (nint)(delegate*<System.Windows.Forms.Control, System.Windows.Forms.DockStyle, void>)(&SetDock),
                (nint)(delegate*<int, int, object>)(&NewGridLocation),
                (nint)(delegate*<System.Windows.Forms.Control, System.Drawing.Point, void>)(&SetControlLocation),
                (nint)(delegate*<int, int, int, int, object>)(&NewGridMargin),
                (nint)(delegate*<System.Windows.Forms.Control, System.Windows.Forms.Padding, void>)(&SetControlMargin),
                (nint)(delegate*<System.Windows.Forms.Control, string, void>)(&SetControlName),
                (nint)(delegate*<Syncfusion.WinForms.DataGrid.SfDataGrid, int, void>)(&SetRowHeight),
                (nint)(delegate*<Syncfusion.WinForms.DataGrid.SfDataGrid, Syncfusion.WinForms.DataGrid.Enums.GridSelectionMode, void>)(&SetDesignerSelectionMode),
                (nint)(delegate*<Syncfusion.WinForms.DataGrid.SfDataGrid, bool, void>)(&SetShowGroupDropArea),
                (nint)(delegate*<int, int, object>)(&NewGridSize),
                (nint)(delegate*<System.Windows.Forms.Control, System.Drawing.Size, void>)(&SetControlSize),
                (nint)(delegate*<System.Windows.Forms.Control, int, void>)(&SetTabIndex),
                (nint)(delegate*<float, float, object>)(&NewScaleDimensions),
                (nint)(delegate*<System.Windows.Forms.ContainerControl, System.Drawing.SizeF, void>)(&SetAutoScaleDimensions),
                (nint)(delegate*<System.Windows.Forms.ContainerControl, System.Windows.Forms.AutoScaleMode, void>)(&SetAutoScaleMode),
                (nint)(delegate*<System.Drawing.Color>)(&GetFormWindowColor),
                (nint)(delegate*<System.Windows.Forms.Control, System.Drawing.Color, void>)(&SetFormBackColor),
                (nint)(delegate*<int, int, object>)(&NewClientSize),
                (nint)(delegate*<System.Windows.Forms.Form, System.Drawing.Size, void>)(&SetFormClientSize),
                (nint)(delegate*<System.Windows.Forms.Control, System.Windows.Forms.Control.ControlCollection>)(&GetChildControls),
                (nint)(delegate*<System.Windows.Forms.Control.ControlCollection, System.Windows.Forms.Control, void>)(&AddChildControl),
                (nint)(delegate*<int, int, object>)(&NewFormLocation),
                (nint)(delegate*<System.Windows.Forms.Form, System.Drawing.Point, void>)(&SetFormLocation),
                (nint)(delegate*<int, int, int, int, object>)(&NewFormMargin),
                (nint)(delegate*<System.Windows.Forms.Form, System.Windows.Forms.Padding, void>)(&SetFormMargin),
                (nint)(delegate*<System.Windows.Forms.Control, string, void>)(&SetFormName),
                (nint)(delegate*<System.Windows.Forms.Control, string, void>)(&SetFormText),
                (nint)(delegate*<object, nint, System.EventHandler>)(&CreateEventHandler),
                (nint)(delegate*<System.Windows.Forms.Form, System.EventHandler, void>)(&AddLoadHandler),
                (nint)(delegate*<System.ComponentModel.ISupportInitialize, void>)(&EndGridInit),
                (nint)(delegate*<System.Windows.Forms.Control, bool, void>)(&ResumeControlLayout)
            };
        }
    }
}

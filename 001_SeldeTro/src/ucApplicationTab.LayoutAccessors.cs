/*
 * Static helpers that each perform one WinForms step on a control: setting a layout or text
 * property, building a Padding, Size or SizeF value, attaching Click or Load handlers, or ending
 * layout suspension or component initialization. The Create methods return the struct boxed as
 * object, so a caller must unbox it to Padding, Size or SizeF before passing it to the matching
 * setter, which takes the typed struct.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SeldeTro
{
    public partial class ucApplicationTab : UserControl
    {
        private static void SetLocation(Control control, Point location)
        {
            control.Location = location;
        }

        /// <summary>
        /// Argument order is left, top, right, bottom, so CreatePadding(3, 0, 3, 0) leaves space on
        /// the sides only and Padding.Horizontal is 6.
        /// </summary>
        private static object CreatePadding(int left, int top, int right, int bottom)
        {
            return new Padding(left, top, right, bottom);
        }

        private static void SetMargin(Control control, Padding margin)
        {
            control.Margin = margin;
        }

        private static void SetName(Control control, string name)
        {
            control.Name = name;
        }

        private static object CreateSize(int width, int height)
        {
            return new Size(width, height);
        }

        private static void SetSize(Control control, Size size)
        {
            control.Size = size;
        }

        private static void SetTabIndex(Control control, int tabIndex)
        {
            control.TabIndex = tabIndex;
        }

        private static void SetText(Control control, string text)
        {
            control.Text = text;
        }

        private static void SetUseVisualStyleBackColor(ButtonBase button, bool useVisualStyleBackColor)
        {
            button.UseVisualStyleBackColor = useVisualStyleBackColor;
        }

        /// <summary>
        /// Uses +=, so registering the same delegate twice makes it run twice per click.
        /// </summary>
        private static void AddClickHandler(Control control, EventHandler handler)
        {
            control.Click += handler;
        }

        private static object CreateSizeF(float width, float height)
        {
            return new SizeF(width, height);
        }

        /// <summary>
        /// Under AutoScaleMode.Font these are the font metrics the layout was sized for; if the
        /// runtime font measures 12x26 against stored 6x13, sizes and locations of child controls
        /// scale by 2.
        /// </summary>
        private static void SetAutoScaleDimensions(ContainerControl container, SizeF dimensions)
        {
            container.AutoScaleDimensions = dimensions;
        }

        private static void SetAutoScaleMode(ContainerControl container, AutoScaleMode mode)
        {
            container.AutoScaleMode = mode;
        }

        private static Control.ControlCollection GetControls(Control control)
        {
            return control.Controls;
        }

        /// <summary>
        /// emSize is in points, the default unit of this Font constructor.
        /// </summary>
        private static Font CreateFont(string familyName, float emSize)
        {
            return new Font(familyName, emSize);
        }

        private static void SetFont(Control control, Font font)
        {
            control.Font = font;
        }

        /// <summary>
        /// CreateUniformPadding(4) sets all four sides to 4, so Horizontal and Vertical are each 8.
        /// </summary>
        private static object CreateUniformPadding(int all)
        {
            return new Padding(all);
        }

        /// <summary>
        /// Performs the same assignment as SetMargin.
        /// </summary>
        private static void SetControlMargin(Control control, Padding margin)
        {
            control.Margin = margin;
        }

        private static void SetControlName(Control control, string name)
        {
            control.Name = name;
        }

        private static object CreateControlSize(int width, int height)
        {
            return new Size(width, height);
        }

        private static void SetControlSize(Control control, Size size)
        {
            control.Size = size;
        }

        private static void AddLoadHandler(UserControl userControl, EventHandler handler)
        {
            userControl.Load += handler;
        }

        /// <summary>
        /// Passing false resumes without an immediate layout pass, leaving it to a later
        /// PerformControlLayout call; passing true runs the pass here.
        /// </summary>
        private static void ResumeControlLayout(Control control, bool performLayout)
        {
            control.ResumeLayout(performLayout);
        }

        private static void PerformControlLayout(Control control)
        {
            control.PerformLayout();
        }

        /// <summary>
        /// Under the ISupportInitialize contract this closes a BeginInit call made earlier on the
        /// same component.
        /// </summary>
        private static void EndInitialization(ISupportInitialize component)
        {
            component.EndInit();
        }

        /// <summary>
        /// Does the same as ResumeControlLayout and ResumeUserControlLayout.
        /// </summary>
        private static void ResumeContainerLayout(Control control, bool performLayout)
        {
            control.ResumeLayout(performLayout);
        }

        private static void PerformContainerLayout(Control control)
        {
            control.PerformLayout();
        }

        private static void EndComponentInitialization(ISupportInitialize component)
        {
            component.EndInit();
        }

        private static void ResumeUserControlLayout(Control control, bool performLayout)
        {
            control.ResumeLayout(performLayout);
        }
    }
}

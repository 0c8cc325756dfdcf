/*
 * Static one-line helpers for building this form: each one creates a control or value, sets one
 * property, adds to one collection, steps one enumerator, or returns a shared color. Helpers that
 * build Padding, Size or SizeF values return them as object, so a caller must cast the result back
 * before passing it to the typed setters. The helpers that take a FallbackUiClosure only read one
 * of its fields, so that object holds the controls created earlier for later lookup. Enumerator
 * helpers take the struct enumerator by ref, so every MoveNext, Current and Dispose acts on the
 * caller's one variable.
 */
using System; using System.Collections.Generic; using System.Drawing; using System.Windows.Forms;
using SeldeTro.Localization;
namespace SeldeTro
{
    public partial class frmRelaxRestriction : Form
    {
        /// <summary>
        /// List&lt;Control&gt;.Enumerator is a mutable struct, so it is passed by ref; a by-value
        /// copy would read a stale position and never see the caller's MoveNext calls.
        /// </summary>
        static System.Windows.Forms.Control GetCurrentControl(ref List<Control>.Enumerator a)=>a.Current;
        /// <summary>
        /// The enumerator walks a List&lt;Control&gt;, not this ControlCollection, so removing a
        /// control here does not invalidate that enumeration; changing the List itself during the
        /// walk would make the next MoveNext throw InvalidOperationException.
        /// </summary>
        static void RemoveControl(System.Windows.Forms.Control.ControlCollection a,System.Windows.Forms.Control b)=>a.Remove(b);
        /// <summary>
        /// Returns false once the list is exhausted, and Current is only meaningful after a call
        /// that returned true.
        /// </summary>
        static bool MoveNextControl(ref List<Control>.Enumerator a)=>a.MoveNext();
        static void DisposeControlEnumerator(ref List<Control>.Enumerator a)=>a.Dispose();
        /// <summary>
        /// Builds a SizeF from the two floats, for example (96, 96), and boxes it; the caller must
        /// unbox it as SizeF, since a cast to Size would throw InvalidCastException.
        /// </summary>
        static object CreateScaleDimensions(float a,float b)=>new SizeF(a,b);
        static System.Drawing.Color GetFormBackColor()=>FbCardBg;
        static Size GetEmptySize()=>Size.Empty;
        /// <summary>
        /// Padding with one int applies that value to all four sides, so 12 gives left, top, right
        /// and bottom of 12 pixels each.
        /// </summary>
        static object CreateFormPadding(int a)=>new System.Windows.Forms.Padding(a);
        static void SetFormPadding(System.Windows.Forms.Control a,System.Windows.Forms.Padding b)=>a.Padding=b;
        static string LocalizeFormTitle(string a)=>L.Get(a);
        /// <summary>
        /// ClientSize covers only the inner area, without the border and title bar, so widths
        /// derived from it match the space the layout can actually fill.
        /// </summary>
        static Size GetClientSize(System.Windows.Forms.Form a)=>a.ClientSize;
        /// <summary>
        /// Size is taken by ref only to avoid copying the struct; the helper only reads Width and
        /// never writes it back.
        /// </summary>
        static int GetSizeWidth(ref Size a)=>a.Width;
        static TableLayoutPanel CreateRootLayout()=>new();
        static void SetRootDock(System.Windows.Forms.Control a,System.Windows.Forms.DockStyle b)=>a.Dock=b;
        static void SetRootAutoSize(System.Windows.Forms.Control a,bool b)=>a.AutoSize=b;
        /// <summary>
        /// With GrowAndShrink the panel follows its content in both directions, while GrowOnly
        /// never shrinks below its designed size.
        /// </summary>
        static void SetRootAutoSizeMode(System.Windows.Forms.Panel a,System.Windows.Forms.AutoSizeMode b)=>a.AutoSizeMode=b;
        static void SetColumnCount(System.Windows.Forms.TableLayoutPanel a,int b)=>a.ColumnCount=b;
        static void SetRowCount(System.Windows.Forms.TableLayoutPanel a,int b)=>a.RowCount=b;
        static void SetRootBackColor(System.Windows.Forms.Control a,System.Drawing.Color b)=>a.BackColor=b;
        /// <summary>
        /// The four ints map to left, top, right and bottom in that order, so (24, 20, 24, 16)
        /// gives 24-pixel sides, a 20-pixel top and a 16-pixel bottom.
        /// </summary>
        static object CreateRootPadding(int a,int b,int c,int d)=>new System.Windows.Forms.Padding(a,b,c,d);
        static void SetRootPadding(System.Windows.Forms.Control a,System.Windows.Forms.Padding b)=>a.Padding=b;
        static object CreateRootMargin(int a)=>new System.Windows.Forms.Padding(a);
        static void SetRootMargin(System.Windows.Forms.Control a,System.Windows.Forms.Padding b)=>a.Margin=b;
        static System.Windows.Forms.TableLayoutColumnStyleCollection GetColumnStyles(System.Windows.Forms.TableLayoutPanel a)=>a.ColumnStyles;
        /// <summary>
        /// For SizeType.Percent the float is a relative weight shared among percent columns, so a
        /// single 100 column takes all space left after absolute and auto-size columns; for
        /// Absolute it is a pixel width.
        /// </summary>
        static ColumnStyle CreateColumnStyle(SizeType a,float b)=>new ColumnStyle(a,b);
        static int AddColumnStyle(System.Windows.Forms.TableLayoutColumnStyleCollection a,ColumnStyle b)=>a.Add(b);
        static System.Windows.Forms.TableLayoutRowStyleCollection GetRowStyles(System.Windows.Forms.TableLayoutPanel a)=>a.RowStyles;
        /// <summary>
        /// The one-argument RowStyle leaves the height at zero, which only suits SizeType.AutoSize
        /// rows that size themselves to their content.
        /// </summary>
        static RowStyle CreateRowStyle(SizeType a)=>new RowStyle(a);
        static int AddRowStyle(System.Windows.Forms.TableLayoutRowStyleCollection a,RowStyle b)=>a.Add(b);
        static Label CreateTitleLabel()=>new();
        static string LocalizeTitle(string a)=>L.Get(a);
        static void SetTitleText(System.Windows.Forms.Control a,string b)=>a.Text=b;
        /// <summary>
        /// The float is the size in points; the Font constructor throws ArgumentException for a
        /// size of zero or less, and an unknown family name falls back to a default family.
        /// </summary>
        static Font CreateTitleFont(string a,float b)=>new Font(a,b);
        static void SetTitleFont(System.Windows.Forms.Control a,System.Drawing.Font b)=>a.Font=b;
        static Color GetTitleForeColor()=>FbTextHi;
        static void SetTitleForeColor(System.Windows.Forms.Control a,System.Drawing.Color b)=>a.ForeColor=b;
        static void SetTitleAutoSize(System.Windows.Forms.Control a,bool b)=>a.AutoSize=b;
        static object CreateTitleMargin(int a,int b,int c,int d)=>new System.Windows.Forms.Padding(a,b,c,d);
        static void SetTitleMargin(System.Windows.Forms.Control a,System.Windows.Forms.Padding b)=>a.Margin=b;
        static System.Windows.Forms.TableLayoutControlCollection GetLayoutControls(System.Windows.Forms.TableLayoutPanel a)=>a.Controls;
        /// <summary>
        /// The two ints are column then row, so (title, 0, 0) places the control in the first cell;
        /// it takes one cell unless a span is set later.
        /// </summary>
        static void AddTitleToLayout(System.Windows.Forms.TableLayoutControlCollection a,System.Windows.Forms.Control b,int c,int d)=>a.Add(b,c,d);
        static Color GetSubtitleForeColor()=>FbTextMed;
        /// <summary>
        /// A MaximumSize height of 0 means no height limit, so with AutoSize on, a size such as
        /// (420, 0) makes a label wrap at 420 pixels and grow as tall as the text needs.
        /// </summary>
        static object CreateSubtitleMaximumSize(int a,int b)=>new System.Drawing.Size(a,b);
        static void SetSubtitleMaximumSize(System.Windows.Forms.Control a,System.Drawing.Size b)=>a.MaximumSize=b;
        static System.Windows.Forms.Panel CreateComboWrap()=>new();
        static void SetComboWrapHeight(System.Windows.Forms.Control a,int b)=>a.Height=b;
        static Color GetComboWrapBackColor()=>Color.White;
        static void SetComboWrapBackColor(System.Windows.Forms.Control a,Color b)=>a.BackColor=b;
        static void SetComboWrapAnchor(System.Windows.Forms.Control a,AnchorStyles b)=>a.Anchor=b;
        static object CreateComboWrapMargin(int a,int b,int c,int d)=>new System.Windows.Forms.Padding(a,b,c,d);
        static void SetComboWrapMargin(System.Windows.Forms.Control a,System.Windows.Forms.Padding b)=>a.Margin=b;
        static object CreateComboWrapPadding(int a)=>new System.Windows.Forms.Padding(a);
        static void SetComboWrapPadding(System.Windows.Forms.Control a,System.Windows.Forms.Padding b)=>a.Padding=b;
        /// <summary>
        /// Each FallbackUiClosure getter just reads one field, so a null argument throws
        /// NullReferenceException, and a field read before it is assigned yields null.
        /// </summary>
        static Panel GetComboWrap(FallbackUiClosure a)=>a.cmbWrap;
        static ComboBox CreateDurationCombo()=>new();
        static void SetDropDownStyle(System.Windows.Forms.ComboBox a,System.Windows.Forms.ComboBoxStyle b)=>a.DropDownStyle=b;
        static void SetComboFlatStyle(System.Windows.Forms.ComboBox a,System.Windows.Forms.FlatStyle b)=>a.FlatStyle=b;
        static Color GetComboBackColor()=>Color.White;
        static void SetComboDock(System.Windows.Forms.Control a,System.Windows.Forms.DockStyle b)=>a.Dock=b;
        /// <summary>
        /// Returns the shared static map itself, not a copy, so anything added to it shows up in
        /// every later read.
        /// </summary>
        static Dictionary<string,TimeSpan> GetDurationMap()=>DurationMap;
        static Dictionary<string,TimeSpan>.KeyCollection GetDurationKeys(Dictionary<string,TimeSpan> a)=>a.Keys;
        /// <summary>
        /// Dictionary does not guarantee its key order, so combo items built from this enumeration
        /// follow whatever order the map yields; adding to the map during the walk makes MoveNext
        /// throw.
        /// </summary>
        static Dictionary<string,TimeSpan>.KeyCollection.Enumerator GetDurationKeyEnumerator(Dictionary<string,TimeSpan>.KeyCollection a)=>a.GetEnumerator();
        static string GetCurrentDurationKey(ref Dictionary<string,TimeSpan>.KeyCollection.Enumerator a)=>a.Current;
        static ComboBox GetDurationCombo(FallbackUiClosure a)=>a.cmb;
        /// <summary>
        /// ObjectCollection.Add returns the new item's index, so the first key added returns 0.
        /// </summary>
        static int AddComboItem(ComboBox.ObjectCollection a,object b)=>a.Add(b);
        static bool MoveNextDurationKey(ref Dictionary<string,TimeSpan>.KeyCollection.Enumerator a)=>a.MoveNext();
        static void DisposeDurationKeyEnumerator(ref Dictionary<string,TimeSpan>.KeyCollection.Enumerator a)=>a.Dispose();
        /// <summary>
        /// -1 clears the selection, and any other index must be less than the item count; setting 0
        /// on a combo filled from an empty map throws ArgumentOutOfRangeException.
        /// </summary>
        static void SetSelectedIndex(System.Windows.Forms.ListControl a,int b)=>a.SelectedIndex=b;
        static Control.ControlCollection GetChildControls(Control a)=>a.Controls;
        static void AddComboToWrap(Control.ControlCollection a,Control b)=>a.Add(b);
        static void AddComboWrapToLayout(TableLayoutControlCollection a,Control b,int c,int d)=>a.Add(b,c,d);
        static Color GetRowBackColor()=>Color.Transparent;
        static ColumnStyle CreateAutoSizeColumnStyle(SizeType a)=>new ColumnStyle(a);
        static void SetRowAnchor(System.Windows.Forms.Control a,System.Windows.Forms.AnchorStyles b)=>a.Anchor=b;
        static object CreateRowMargin(int a)=>new System.Windows.Forms.Padding(a);
        static LinkLabel CreateInfoLink()=>new();
        static string LocalizeInfoLink(string a)=>L.Get(a);
        static void SetInfoLinkText(System.Windows.Forms.Control a,string b)=>a.Text=b;
        static Font CreateInfoLinkFont(string a,float b)=>new Font(a,b);
        static void SetInfoLinkFont(System.Windows.Forms.Control a,System.Drawing.Font b)=>a.Font=b;
        static Color GetInfoLinkColor()=>FbTextLink;
        static void SetInfoLinkColor(System.Windows.Forms.LinkLabel a,System.Drawing.Color b)=>a.LinkColor=b;
        static Color GetInfoLinkActiveColor()=>FbAccentDeep;
        static void SetInfoLinkActiveColor(System.Windows.Forms.LinkLabel a,System.Drawing.Color b)=>a.ActiveLinkColor=b;
        static void SetInfoLinkAutoSize(System.Windows.Forms.Control a,bool b)=>a.AutoSize=b;
        static void SetInfoLinkAnchor(System.Windows.Forms.Control a,AnchorStyles b)=>a.Anchor=b;
        static void SetInfoLinkBehavior(System.Windows.Forms.LinkLabel a,System.Windows.Forms.LinkBehavior b)=>a.LinkBehavior=b;
        static object CreateInfoLinkMargin(int a)=>new System.Windows.Forms.Padding(a);
        static void SetInfoLinkMargin(System.Windows.Forms.Control a,System.Windows.Forms.Padding b)=>a.Margin=b;
        static void AddInfoLinkToRow(System.Windows.Forms.TableLayoutControlCollection a,System.Windows.Forms.Control b,int c,int d)=>a.Add(b,c,d);
        static void AddRowToLayout(System.Windows.Forms.TableLayoutControlCollection a,System.Windows.Forms.Control b,int c,int d)=>a.Add(b,c,d);
        static void SetPinWrapWidth(System.Windows.Forms.Control a,int b)=>a.Width=b;
        static Panel GetPinWrap(FallbackUiClosure a)=>a.pinWrap;
        static TextBox CreatePinTextBox()=>new();
        /// <summary>
        /// When true, the text box masks input with the system password character and this takes
        /// precedence over any PasswordChar value; the Text property still returns the plain entry.
        /// </summary>
        static void SetPinPasswordChar(System.Windows.Forms.TextBox a,bool b)=>a.UseSystemPasswordChar=b;
        static void SetPinDock(System.Windows.Forms.Control a,System.Windows.Forms.DockStyle b)=>a.Dock=b;
        static Color GetPinBackColor()=>Color.White;
        static object CreatePinMargin(int a)=>new System.Windows.Forms.Padding(a);
        static void SetPinMargin(System.Windows.Forms.Control a,System.Windows.Forms.Padding b)=>a.Margin=b;
        static TextBox GetPinTextBox(FallbackUiClosure a)=>a.txtPin;
        /// <summary>
        /// Returns the same static LambdaCache member on every call, so each subscriber receives
        /// one shared delegate instance instead of a new one.
        /// </summary>
        static KeyPressEventHandler GetCachedPinKeyPressHandler()=>LambdaCache.PinKeyPressHandler;
        static LambdaCache GetLambdaCache()=>LambdaCache.Instance;
        static void AddPinToWrap(System.Windows.Forms.Control.ControlCollection a,System.Windows.Forms.Control b)=>a.Add(b);
        static Color GetCardBackColor()=>FbAccentTint;
        static Color GetCardBorderColor()=>FbAccentBorder;
        /// <summary>
        /// Tag holds any object and WinForms itself never reads it, so only code that reads Tag
        /// back gives it meaning.
        /// </summary>
        static void SetTag(System.Windows.Forms.Control a,object b)=>a.Tag=b;
        static System.Windows.Forms.Panel GetRestrictionCard(FallbackUiClosure a)=>a.rtCard;
        static RowStyle CreateSizedRowStyle(SizeType a,float b)=>new RowStyle(a,b);
        static Label CreateCardLabel()=>new();
        static void SetCardLabelText(System.Windows.Forms.Control a,string b)=>a.Text=b;
        static Font CreateCardLabelFont(string a,float b)=>new Font(a,b);
        static void SetCardLabelFont(System.Windows.Forms.Control a,System.Drawing.Font b)=>a.Font=b;
        static void SetCardLabelForeColor(System.Windows.Forms.Control a,System.Drawing.Color b)=>a.ForeColor=b;
        static void SetCardLabelDock(System.Windows.Forms.Control a,System.Windows.Forms.DockStyle b)=>a.Dock=b;
        static Color GetCardLabelBackColor()=>Color.Transparent;
        static void SetCardLabelBackColor(System.Windows.Forms.Control a,System.Drawing.Color b)=>a.BackColor=b;
        static object CreateCardLabelMargin(int a,int b,int c,int d)=>new System.Windows.Forms.Padding(a,b,c,d);
        static void SetCardLabelMargin(System.Windows.Forms.Control a,System.Windows.Forms.Padding b)=>a.Margin=b;
        static Label GetRestrictionIconLabel(FallbackUiClosure a)=>a.lblRtIcon;
        /// <summary>
        /// TableLayoutPanel.SetRowSpan throws ArgumentOutOfRangeException for values below 1; a
        /// span of 2 lets one control, such as an icon label, cover two stacked rows of its column.
        /// </summary>
        static void SetRowSpan(TableLayoutPanel a,Control b,int c)=>a.SetRowSpan(b,c);
        static string LocalizeCardText(string a)=>L.Get(a);
        static void SetCardTextAutoSize(System.Windows.Forms.Control a,bool b)=>a.AutoSize=b;
        static void SetCardTextAnchor(System.Windows.Forms.Control a,AnchorStyles b)=>a.Anchor=b;
        static Label GetRestrictionTitleLabel(FallbackUiClosure a)=>a.lblRtTitle;
        /// <summary>
        /// As with the subtitle, a zero height keeps the description unbounded vertically, so only
        /// the width drives wrapping.
        /// </summary>
        static object CreateDescriptionMaximumSize(int a,int b)=>new Size(a,b);
        static void SetDescriptionMaximumSize(System.Windows.Forms.Control a,Size b)=>a.MaximumSize=b;
        static Label GetRestrictionDescriptionLabel(FallbackUiClosure a)=>a.lblRtDesc;
        static FlowLayoutPanel CreateRequestLinkPanel()=>new();
        static void SetLinkPanelAutoSize(System.Windows.Forms.Control a,bool b)=>a.AutoSize=b;
        static void SetLinkPanelAutoSizeMode(Panel a,AutoSizeMode b)=>a.AutoSizeMode=b;
        static Color GetLinkPanelBackColor()=>Color.Transparent;
        static void SetLinkPanelBackColor(System.Windows.Forms.Control a,Color b)=>a.BackColor=b;
        static void SetLinkPanelAnchor(System.Windows.Forms.Control a,System.Windows.Forms.AnchorStyles b)=>a.Anchor=b;
        static object CreateLinkPanelSpacing(int a)=>new System.Windows.Forms.Padding(a);
        static void SetLinkPanelMargin(System.Windows.Forms.Control a,System.Windows.Forms.Padding b)=>a.Margin=b;
        static void SetLinkPanelPadding(System.Windows.Forms.Control a,System.Windows.Forms.Padding b)=>a.Padding=b;
        static LinkLabel CreateRequestLink()=>new();
        static string LocalizeRequestLink(string a)=>L.Get(a);
        static void SetRequestLinkText(System.Windows.Forms.Control a,string b)=>a.Text=b;
        static Font CreateRequestLinkFont(string a,float b)=>new Font(a,b);
        static void SetRequestLinkFont(System.Windows.Forms.Control a,System.Drawing.Font b)=>a.Font=b;
        static void SetRequestLinkColor(LinkLabel a,Color b)=>a.LinkColor=b;
        static Color GetRequestLinkActiveColor()=>FbBrandIndigoHov;
        static void SetRequestLinkActiveColor(LinkLabel a,Color b)=>a.ActiveLinkColor=b;
        static void SetRequestLinkAutoSize(System.Windows.Forms.Control a,bool b)=>a.AutoSize=b;
        static Color GetRequestLinkBackColor()=>Color.Transparent;
        static void SetRequestLinkBackColor(System.Windows.Forms.Control a,Color b)=>a.BackColor=b;
        static void SetRequestLinkBehavior(System.Windows.Forms.LinkLabel a,System.Windows.Forms.LinkBehavior b)=>a.LinkBehavior=b;
        static object CreateRequestLinkMargin(int a)=>new System.Windows.Forms.Padding(a);
        static void SetRequestLinkMargin(System.Windows.Forms.Control a,System.Windows.Forms.Padding b)=>a.Margin=b;
        /// <summary>
        /// The three ints are red, green and blue, each 0 to 255 with full opacity; a value outside
        /// that range throws ArgumentException.
        /// </summary>
        static Color CreateRgbColor(int a,int b,int c)=>Color.FromArgb(a,b,c);
        static Control.ControlCollection GetLinkPanelControls(Control a)=>a.Controls;
        static LinkLabel GetSendRequestLink(FallbackUiClosure a)=>a.lnkSendRequest;
        static void AddLinkToPanel(Control.ControlCollection a,Control b)=>a.Add(b);
        static LinkLabel GetCancelRequestLink(FallbackUiClosure a)=>a.lnkCancelRequest;
        static void AddCardItemToLayout(TableLayoutControlCollection a,Control b,int c,int d)=>a.Add(b,c,d);
        static void AddLayoutToCard(Control.ControlCollection a,Control b)=>a.Add(b);
        static Color GetStatusForeColor()=>FbRedFg;
        static void SetStatusHeight(System.Windows.Forms.Control a,int b)=>a.Height=b;
        static Label GetStatusLabel(FallbackUiClosure a)=>a.lblStatus;
        static void SetButtonRowHeight(System.Windows.Forms.Control a,int b)=>a.Height=b;
        static string LocalizeButton(string a)=>L.Get(a);
        static void SetButtonText(System.Windows.Forms.Control a,string b)=>a.Text=b;
        static Font CreateButtonFont(string a,float b)=>new Font(a,b);
        static void SetButtonFont(System.Windows.Forms.Control a,System.Drawing.Font b)=>a.Font=b;
        static Color GetButtonBackColor()=>FbBrandIndigo;
        static void SetButtonBackColor(System.Windows.Forms.Control a,Color b)=>a.BackColor=b;
        static Color GetButtonForeColor()=>Color.White;
        static void SetButtonForeColor(System.Windows.Forms.Control a,Color b)=>a.ForeColor=b;
        static void SetButtonFlatStyle(ButtonBase a,FlatStyle b)=>a.FlatStyle=b;
        static object CreateButtonSize(int a,int b)=>new System.Drawing.Size(a,b);
        static void SetButtonSize(System.Windows.Forms.Control a,System.Drawing.Size b)=>a.Size=b;
        static object CreateButtonMargin(int a,int b,int c,int d)=>new System.Windows.Forms.Padding(a,b,c,d);
        static void SetButtonMargin(System.Windows.Forms.Control a,System.Windows.Forms.Padding b)=>a.Margin=b;
        static Button GetApplyButton(FallbackUiClosure a)=>a.btnApply;
        /// <summary>
        /// BorderSize 0 hides the flat-style border, and it only takes visible effect when the
        /// button's FlatStyle is Flat.
        /// </summary>
        static void SetFlatBorderSize(FlatButtonAppearance a,int b)=>a.BorderSize=b;
        /// <summary>
        /// Event subscription with += is cumulative, so attaching the same handler twice makes it
        /// run twice on each mouse entry; the same holds for the leave and click helpers below.
        /// </summary>
        static void AddMouseEnterHandler(System.Windows.Forms.Control a,EventHandler b)=>a.MouseEnter+=b;
        static void AddMouseLeaveHandler(System.Windows.Forms.Control a,EventHandler b)=>a.MouseLeave+=b;
        static Color CreateButtonColor(int a,int b,int c)=>Color.FromArgb(a,b,c);
        static object CreateButtonPadding(int a)=>new System.Windows.Forms.Padding(a);
        static Button GetCancelButton(FallbackUiClosure a)=>a.btnCancel;
        static void AddButtonToPanel(Control.ControlCollection a,Control b)=>a.Add(b);
        static Panel CreateScrollHost()=>new();
        static void SetScrollHostDock(System.Windows.Forms.Control a,System.Windows.Forms.DockStyle b)=>a.Dock=b;
        static void SetScrollHostBackColor(System.Windows.Forms.Control a,Color b)=>a.BackColor=b;
        static void AddToForm(System.Windows.Forms.Control.ControlCollection a,System.Windows.Forms.Control b)=>a.Add(b);
        static void AddClickHandler(System.Windows.Forms.Control a,EventHandler b)=>a.Click+=b;
        /// <summary>
        /// LinkClicked fires once for a click on the link area, with the clicked Link in its event
        /// arguments.
        /// </summary>
        static void AddLinkClickedHandler(LinkLabel a,LinkLabelLinkClickedEventHandler b)=>a.LinkClicked+=b;
        /// <summary>
        /// Form.CancelButton makes Esc trigger a click on the given button, so a handler attached
        /// to that button's Click also runs when the user presses Esc.
        /// </summary>
        static void SetCancelButton(Form a,IButtonControl b)=>a.CancelButton=b;
    }
}

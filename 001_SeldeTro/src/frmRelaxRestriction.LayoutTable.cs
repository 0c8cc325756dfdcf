/*
 * Builds a table of 194 raw function addresses that covers the steps of setting up this form's
 * controls. The steps run from creating components and suspending layout, through setting colors,
 * fonts, positions, sizes and text, wiring paint, draw-item, key-press, click and link handlers,
 * and adding controls to their parents, to ending initialization and resuming layout. Each slot
 * holds a static method's address widened to nint, so only the index ties an entry to its
 * signature. Code reading the table must cast each entry back to the exact delegate* type used
 * here before calling it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SeldeTro
{
    public partial class frmRelaxRestriction : Form
    {
        /// <summary>
        /// Marked unsafe because taking a method's address with &amp; and using delegate* types are
        /// allowed only in an unsafe context. Every target is static, which is why per-form steps
        /// such as GetComponents11 take the form as an explicit first parameter instead of using
        /// this.
        /// </summary>
        private static unsafe void InitializeDesignerCallTable()
        {
            // Each call replaces the array with a fresh one. The length 194 matches indices 0
            // through 193, and each of them is assigned exactly once below, in order. Adding a
            // slot means raising this count; otherwise the new assignment throws
            // IndexOutOfRangeException.
            designerCallTable = new nint[194];
            // The explicit delegate* cast makes the compiler check each method against that
            // signature before its address is widened to nint. A mismatch therefore fails to
            // compile here, while a wrong cast on the reading side is undefined behavior at run
            // time. The LayoutClosure made by slot 0 is the type that slots 19, 56 and 103 take
            // later.
            designerCallTable[0] = (nint)(delegate*<LayoutClosure>)(&NewClosure0);
            designerCallTable[1] = (nint)(delegate*<Container>)(&NewContainer1);
            // Slots 2, 3, 59, 81 and 99 share the three-int Color shape, and slots 4 and 110 take
            // no arguments. Keeping one slot per use site means changing one color entry leaves
            // the others untouched.
            designerCallTable[2] = (nint)(delegate*<int, int, int, Color>)(&ColorFromArgb2);
            designerCallTable[3] = (nint)(delegate*<int, int, int, Color>)(&ColorFromArgb3);
            designerCallTable[4] = (nint)(delegate*<Color>)(&GetNamedColor4);
            designerCallTable[5] = (nint)(delegate*<Label>)(&NewLabel5);
            designerCallTable[6] = (nint)(delegate*<System.Windows.Forms.PictureBox>)(&NewPictureBox6);
            designerCallTable[7] = (nint)(delegate*<ComboBox>)(&NewComboBox7);
            designerCallTable[8] = (nint)(delegate*<Button>)(&NewButton8);
            designerCallTable[9] = (nint)(delegate*<TextBox>)(&NewTextBox9);
            designerCallTable[10] = (nint)(delegate*<LinkLabel>)(&NewLinkLabel10);
            designerCallTable[11] = (nint)(delegate*<frmRelaxRestriction, IContainer>)(&GetComponents11);
            designerCallTable[12] = (nint)(delegate*<IContainer, ToolTip>)(&NewToolTip12);
            designerCallTable[13] = (nint)(delegate*<Panel>)(&NewPanel13);
            designerCallTable[14] = (nint)(delegate*<FlowLayoutPanel>)(&NewFlowLayoutPanel14);
            designerCallTable[15] = (nint)(delegate*<Panel>)(&NewPanel15);
            // The creators in slots 5 through 15 take no arguments, so each builds a new
            // component. Slot 16 and the later Get slots take the form itself and read back a
            // control the form holds instead.
            designerCallTable[16] = (nint)(delegate*<frmRelaxRestriction, System.Windows.Forms.PictureBox>)(&GetPictureBox16);
            // Slot 17 calls BeginInit on an ISupportInitialize, and slots 18, 20 and 23 suspend
            // layout on three controls. EndInit at 189 and the three ResumeLayout slots 190, 191
            // and 193 balance them. A reader that skips the closing slots leaves those controls
            // suspended.
            designerCallTable[17] = (nint)(delegate*<ISupportInitialize, void>)(&BeginInit17);
            designerCallTable[18] = (nint)(delegate*<Control, void>)(&SuspendLayout18);
            // Slot 19 takes the LayoutClosure rather than the form, so the panel it returns is
            // reached through the object from slot 0.
            designerCallTable[19] = (nint)(delegate*<LayoutClosure, Panel>)(&GetClosurePanel19);
            designerCallTable[20] = (nint)(delegate*<Control, void>)(&SuspendLayout20);
            designerCallTable[21] = (nint)(delegate*<frmRelaxRestriction, Panel>)(&GetPanel21);
            designerCallTable[22] = (nint)(delegate*<frmRelaxRestriction, Panel>)(&GetPanel22);
            designerCallTable[23] = (nint)(delegate*<Control, void>)(&SuspendLayout23);
            // Slot 24 takes an object and a native int, the same pair a delegate constructor takes
            // for its target and method address. A second paint factory sits at slot 31 and an
            // attach step at slot 32.
            designerCallTable[24] = (nint)(delegate*<object, nint, PaintEventHandler>)(&NewPaintHandler24);
            designerCallTable[25] = (nint)(delegate*<Control, Color, void>)(&SetColor25);
            // Value factories such as NewSize26 return object rather than Size, so their results
            // arrive boxed. They must be unboxed to Size before SetSize27 accepts them, and
            // unboxing to any other type throws InvalidCastException.
            designerCallTable[26] = (nint)(delegate*<int, int, object>)(&NewSize26);
            designerCallTable[27] = (nint)(delegate*<Control, Size, void>)(&SetSize27);
            // Padding comes from four ints here and from a single int at slot 163. Both factories
            // return object, so the same unboxing to Padding is needed before SetPadding29, 30,
            // 150 or 164.
            designerCallTable[28] = (nint)(delegate*<int, int, int, int, object>)(&NewPadding28);
            designerCallTable[29] = (nint)(delegate*<Control, Padding, void>)(&SetPadding29);
            designerCallTable[30] = (nint)(delegate*<Control, Padding, void>)(&SetPadding30);
            designerCallTable[31] = (nint)(delegate*<object, nint, PaintEventHandler>)(&NewPaintHandler31);
            designerCallTable[32] = (nint)(delegate*<Control, PaintEventHandler, void>)(&AddPaintHandler32);
            // Slot 33 returns a Bitmap and slot 34 takes an Image. No cast is needed between them
            // because Bitmap derives from Image.
            designerCallTable[33] = (nint)(delegate*<Bitmap>)(&GetBitmap33);
            designerCallTable[34] = (nint)(delegate*<System.Windows.Forms.PictureBox, Image, void>)(&SetImage34);
            designerCallTable[35] = (nint)(delegate*<int, int, object>)(&NewPoint35);
            designerCallTable[36] = (nint)(delegate*<Control, Point, void>)(&SetLocation36);
            designerCallTable[37] = (nint)(delegate*<int, int, object>)(&NewSize37);
            designerCallTable[38] = (nint)(delegate*<Control, Size, void>)(&SetSize38);
            designerCallTable[39] = (nint)(delegate*<System.Windows.Forms.PictureBox, System.Windows.Forms.PictureBoxSizeMode, void>)(&SetSizeMode39);
            designerCallTable[40] = (nint)(delegate*<System.Windows.Forms.PictureBox, bool, void>)(&SetPictureBoxFlag40);
            designerCallTable[41] = (nint)(delegate*<frmRelaxRestriction, Label>)(&GetLabel41);
            designerCallTable[42] = (nint)(delegate*<Control, bool, void>)(&SetControlFlag42);
            // Fonts are built with a family name, size and FontStyle in slots 43, 84, 108 and 129,
            // or with only name and size in slots 50, 63 and 177. They come back as Font, so no
            // unboxing is needed.
            designerCallTable[43] = (nint)(delegate*<string, float, FontStyle, Font>)(&NewFont43);
            designerCallTable[44] = (nint)(delegate*<Control, Font, void>)(&SetFont44);
            designerCallTable[45] = (nint)(delegate*<Control, Color, void>)(&SetColor45);
            designerCallTable[46] = (nint)(delegate*<int, int, object>)(&NewPoint46);
            designerCallTable[47] = (nint)(delegate*<Control, Point, void>)(&SetLocation47);
            designerCallTable[48] = (nint)(delegate*<Control, string, void>)(&SetString48);
            designerCallTable[49] = (nint)(delegate*<frmRelaxRestriction, Label>)(&GetLabel49);
            designerCallTable[50] = (nint)(delegate*<string, float, Font>)(&NewFont50);
            designerCallTable[51] = (nint)(delegate*<int, int, object>)(&NewSize51);
            designerCallTable[52] = (nint)(delegate*<Control, Size, void>)(&SetSize52);
            // Slot 53 returns a control's child collection, and the caller carries it into the add
            // steps at 54 and 55. In WinForms, the order of Add calls sets z-order, with
            // earlier-added children on top of later ones.
            designerCallTable[53] = (nint)(delegate*<Control, Control.ControlCollection>)(&GetControls53);
            designerCallTable[54] = (nint)(delegate*<Control.ControlCollection, Control, void>)(&AddControl54);
            designerCallTable[55] = (nint)(delegate*<Control.ControlCollection, Control, void>)(&AddControl55);
            // Slot 56 reads a PaintEventHandler from the closure, so a handler made earlier can be
            // attached again without building a new one.
            designerCallTable[56] = (nint)(delegate*<LayoutClosure, PaintEventHandler>)(&GetClosurePaintHandler56);
            designerCallTable[57] = (nint)(delegate*<frmRelaxRestriction, Label>)(&GetLabel57);
            designerCallTable[58] = (nint)(delegate*<frmRelaxRestriction, ComboBox>)(&GetComboBox58);
            designerCallTable[59] = (nint)(delegate*<int, int, int, Color>)(&ColorFromArgb59);
            designerCallTable[60] = (nint)(delegate*<Control, Color, void>)(&SetColor60);
            // Slot 61 sets the combo box's DrawMode, and slots 77 and 78 build and attach a
            // DrawItem handler. If the mode is an owner-draw one, that handler is what paints each
            // item.
            designerCallTable[61] = (nint)(delegate*<System.Windows.Forms.ComboBox, DrawMode, void>)(&SetDrawMode61);
            designerCallTable[62] = (nint)(delegate*<System.Windows.Forms.ComboBox, ComboBoxStyle, void>)(&SetDropDownStyle62);
            designerCallTable[63] = (nint)(delegate*<string, float, Font>)(&NewFont63);
            designerCallTable[64] = (nint)(delegate*<Control, Font, void>)(&SetFont64);
            designerCallTable[65] = (nint)(delegate*<Control, Color, void>)(&SetColor65);
            designerCallTable[66] = (nint)(delegate*<ListControl, bool, void>)(&SetFormattingEnabled66);
            // SetComboBoxInt67 applies one int to the combo box. Slots 68 and 69 then add items
            // from an object[] in a single call, so the items keep the array's order.
            designerCallTable[67] = (nint)(delegate*<System.Windows.Forms.ComboBox, int, void>)(&SetComboBoxInt67);
            designerCallTable[68] = (nint)(delegate*<System.Windows.Forms.ComboBox, System.Windows.Forms.ComboBox.ObjectCollection>)(&GetItems68);
            designerCallTable[69] = (nint)(delegate*<System.Windows.Forms.ComboBox.ObjectCollection, object[], void>)(&AddItemRange69);
            designerCallTable[70] = (nint)(delegate*<int, int, object>)(&NewPoint70);
            designerCallTable[71] = (nint)(delegate*<Control, Point, void>)(&SetLocation71);
            designerCallTable[72] = (nint)(delegate*<int, int, object>)(&NewSize72);
            designerCallTable[73] = (nint)(delegate*<Control, Size, void>)(&SetSize73);
            designerCallTable[74] = (nint)(delegate*<Control, int, void>)(&SetControlInt74);
            // Slot 75 reads the form's ToolTip and slot 76 binds text to a control. The same
            // tooltip setter shape recurs at 95, 124 and 141.
            designerCallTable[75] = (nint)(delegate*<frmRelaxRestriction, ToolTip>)(&GetToolTip75);
            designerCallTable[76] = (nint)(delegate*<ToolTip, Control, string, void>)(&SetToolTip76);
            designerCallTable[77] = (nint)(delegate*<object, nint, DrawItemEventHandler>)(&NewDrawItemHandler77);
            designerCallTable[78] = (nint)(delegate*<System.Windows.Forms.ComboBox, DrawItemEventHandler, void>)(&AddDrawItemHandler78);
            designerCallTable[79] = (nint)(delegate*<frmRelaxRestriction, Label>)(&GetLabel79);
            designerCallTable[80] = (nint)(delegate*<frmRelaxRestriction, TextBox>)(&GetTextBox80);
            designerCallTable[81] = (nint)(delegate*<int, int, int, Color>)(&ColorFromArgb81);
            designerCallTable[82] = (nint)(delegate*<Control, Color, void>)(&SetColor82);
            designerCallTable[83] = (nint)(delegate*<System.Windows.Forms.TextBoxBase, BorderStyle, void>)(&SetBorderStyle83);
            designerCallTable[84] = (nint)(delegate*<string, float, FontStyle, Font>)(&NewFont84);
            designerCallTable[85] = (nint)(delegate*<Control, Font, void>)(&SetFont85);
            designerCallTable[86] = (nint)(delegate*<Control, Color, void>)(&SetColor86);
            designerCallTable[87] = (nint)(delegate*<int, int, object>)(&NewPoint87);
            designerCallTable[88] = (nint)(delegate*<Control, Point, void>)(&SetLocation88);
            // TextBoxBase rejects a negative MaxLength with ArgumentOutOfRangeException. For the
            // password character set at slot 90, the char '\0' shows text plainly and any other
            // char masks it.
            designerCallTable[89] = (nint)(delegate*<System.Windows.Forms.TextBoxBase, int, void>)(&SetMaxLength89);
            designerCallTable[90] = (nint)(delegate*<System.Windows.Forms.TextBox, char, void>)(&SetPasswordChar90);
            designerCallTable[91] = (nint)(delegate*<int, int, object>)(&NewSize91);
            designerCallTable[92] = (nint)(delegate*<Control, Size, void>)(&SetSize92);
            designerCallTable[93] = (nint)(delegate*<Control, int, void>)(&SetControlInt93);
            designerCallTable[94] = (nint)(delegate*<System.Windows.Forms.TextBox, System.Windows.Forms.HorizontalAlignment, void>)(&SetTextAlign94);
            designerCallTable[95] = (nint)(delegate*<ToolTip, Control, string, void>)(&SetToolTip95);
            // Slots 96 and 97 build and attach a KeyPressEventHandler. KeyPress is raised once for
            // each character typed, and a handler can set Handled to stop that character being
            // entered.
            designerCallTable[96] = (nint)(delegate*<object, nint, KeyPressEventHandler>)(&NewKeyPressHandler96);
            designerCallTable[97] = (nint)(delegate*<Control, KeyPressEventHandler, void>)(&AddKeyPressHandler97);
            designerCallTable[98] = (nint)(delegate*<frmRelaxRestriction, Label>)(&GetLabel98);
            designerCallTable[99] = (nint)(delegate*<int, int, int, Color>)(&ColorFromArgb99);
            designerCallTable[100] = (nint)(delegate*<Label, ContentAlignment, void>)(&SetTextAlign100);
            designerCallTable[101] = (nint)(delegate*<Control, bool, void>)(&SetControlFlag101);
            designerCallTable[102] = (nint)(delegate*<frmRelaxRestriction, Button>)(&GetButton102);
            // Slot 103 reads a Color from the LayoutClosure, so the button color set at 104 comes
            // from state shared through that object rather than a new color factory.
            designerCallTable[103] = (nint)(delegate*<LayoutClosure, Color>)(&GetClosureColor103);
            designerCallTable[104] = (nint)(delegate*<Control, Color, void>)(&SetColor104);
            // Slot 105 returns the button's FlatButtonAppearance and slot 106 sets its border
            // size; a negative size throws ArgumentOutOfRangeException. These appearance settings
            // only show when the FlatStyle set at 107 is Flat.
            designerCallTable[105] = (nint)(delegate*<ButtonBase, FlatButtonAppearance>)(&GetFlatAppearance105);
            designerCallTable[106] = (nint)(delegate*<FlatButtonAppearance, int, void>)(&SetBorderSize106);
            designerCallTable[107] = (nint)(delegate*<ButtonBase, FlatStyle, void>)(&SetFlatStyle107);
            designerCallTable[108] = (nint)(delegate*<string, float, FontStyle, Font>)(&NewFont108);
            designerCallTable[109] = (nint)(delegate*<Control, Font, void>)(&SetFont109);
            designerCallTable[110] = (nint)(delegate*<Color>)(&GetNamedColor110);
            designerCallTable[111] = (nint)(delegate*<Control, Color, void>)(&SetColor111);
            designerCallTable[112] = (nint)(delegate*<int, int, object>)(&NewPoint112);
            designerCallTable[113] = (nint)(delegate*<Control, Point, void>)(&SetLocation113);
            designerCallTable[114] = (nint)(delegate*<int, int, object>)(&NewSize114);
            designerCallTable[115] = (nint)(delegate*<Control, Size, void>)(&SetSize115);
            designerCallTable[116] = (nint)(delegate*<Control, int, void>)(&SetControlInt116);
            designerCallTable[117] = (nint)(delegate*<Control, string, void>)(&SetString117);
            designerCallTable[118] = (nint)(delegate*<ButtonBase, bool, void>)(&SetButtonFlag118);
            designerCallTable[119] = (nint)(delegate*<Cursor>)(&GetCursor119);
            designerCallTable[120] = (nint)(delegate*<Control, Cursor, void>)(&SetCursor120);
            // Two EventHandler factories, at 121 and 125, feed three attach slots, 122, 123 and
            // 126. One handler object can therefore end up attached to two events.
            designerCallTable[121] = (nint)(delegate*<object, nint, EventHandler>)(&NewEventHandler121);
            designerCallTable[122] = (nint)(delegate*<Control, EventHandler, void>)(&AddEventHandler122);
            designerCallTable[123] = (nint)(delegate*<Control, EventHandler, void>)(&AddEventHandler123);
            designerCallTable[124] = (nint)(delegate*<ToolTip, Control, string, void>)(&SetToolTip124);
            designerCallTable[125] = (nint)(delegate*<object, nint, EventHandler>)(&NewEventHandler125);
            designerCallTable[126] = (nint)(delegate*<Control, EventHandler, void>)(&AddEventHandler126);
            designerCallTable[127] = (nint)(delegate*<frmRelaxRestriction, LinkLabel>)(&GetLinkLabel127);
            designerCallTable[128] = (nint)(delegate*<Control, bool, void>)(&SetControlFlag128);
            designerCallTable[129] = (nint)(delegate*<string, float, FontStyle, Font>)(&NewFont129);
            designerCallTable[130] = (nint)(delegate*<Control, Font, void>)(&SetFont130);
            designerCallTable[131] = (nint)(delegate*<System.Windows.Forms.LinkLabel, Color, void>)(&SetLinkLabelColor131);
            designerCallTable[132] = (nint)(delegate*<System.Windows.Forms.LinkLabel, Color, void>)(&SetLinkLabelColor132);
            // The link label takes three separate color setters, at 131, 132 and 154, plus a
            // LinkBehavior at 133.
            designerCallTable[133] = (nint)(delegate*<System.Windows.Forms.LinkLabel, LinkBehavior, void>)(&SetLinkBehavior133);
            designerCallTable[134] = (nint)(delegate*<int, int, object>)(&NewPoint134);
            designerCallTable[135] = (nint)(delegate*<Control, Point, void>)(&SetLocation135);
            designerCallTable[136] = (nint)(delegate*<Control, string, void>)(&SetString136);
            designerCallTable[137] = (nint)(delegate*<Control, int, void>)(&SetControlInt137);
            designerCallTable[138] = (nint)(delegate*<Control, bool, void>)(&SetControlFlag138);
            designerCallTable[139] = (nint)(delegate*<Cursor>)(&GetCursor139);
            designerCallTable[140] = (nint)(delegate*<Control, Cursor, void>)(&SetCursor140);
            designerCallTable[141] = (nint)(delegate*<ToolTip, Control, string, void>)(&SetToolTip141);
            // Slot 142 builds the link-clicked handler with the same (object, native int) shape as
            // the other factories, and slot 143 attaches it.
            designerCallTable[142] = (nint)(delegate*<object, nint, LinkLabelLinkClickedEventHandler>)(&NewLinkClickedHandler142);
            designerCallTable[143] = (nint)(delegate*<System.Windows.Forms.LinkLabel, LinkLabelLinkClickedEventHandler, void>)(&AddLinkClickedHandler143);
            // Slots 144 through 147 add four controls to a collection obtained earlier, since no
            // collection getter sits directly before them.
            designerCallTable[144] = (nint)(delegate*<Control.ControlCollection, Control, void>)(&AddControl144);
            designerCallTable[145] = (nint)(delegate*<Control.ControlCollection, Control, void>)(&AddControl145);
            designerCallTable[146] = (nint)(delegate*<Control.ControlCollection, Control, void>)(&AddControl146);
            designerCallTable[147] = (nint)(delegate*<Control.ControlCollection, Control, void>)(&AddControl147);
            designerCallTable[148] = (nint)(delegate*<frmRelaxRestriction, Label>)(&GetLabel148);
            designerCallTable[149] = (nint)(delegate*<int, int, int, int, object>)(&NewPadding149);
            designerCallTable[150] = (nint)(delegate*<Control, Padding, void>)(&SetPadding150);
            designerCallTable[151] = (nint)(delegate*<frmRelaxRestriction, Label>)(&GetLabel151);
            designerCallTable[152] = (nint)(delegate*<frmRelaxRestriction, Label>)(&GetLabel152);
            designerCallTable[153] = (nint)(delegate*<frmRelaxRestriction, LinkLabel>)(&GetLinkLabel153);
            designerCallTable[154] = (nint)(delegate*<System.Windows.Forms.LinkLabel, Color, void>)(&SetLinkLabelColor154);
            designerCallTable[155] = (nint)(delegate*<int, int, object>)(&NewSize155);
            designerCallTable[156] = (nint)(delegate*<Control, Size, void>)(&SetSize156);
            designerCallTable[157] = (nint)(delegate*<System.Windows.Forms.Label, ContentAlignment, void>)(&SetTextAlign157);
            designerCallTable[158] = (nint)(delegate*<System.Windows.Forms.LinkLabel, bool, void>)(&SetLinkLabelFlag158);
            // Slots 159 through 165 configure the scrolling flow panel: auto-scroll, back color,
            // dock, flow direction, a one-value padding and whether contents wrap.
            designerCallTable[159] = (nint)(delegate*<ScrollableControl, bool, void>)(&SetAutoScroll159);
            designerCallTable[160] = (nint)(delegate*<Control, Color, void>)(&SetColor160);
            designerCallTable[161] = (nint)(delegate*<Control, DockStyle, void>)(&SetDock161);
            designerCallTable[162] = (nint)(delegate*<FlowLayoutPanel, FlowDirection, void>)(&SetFlowDirection162);
            designerCallTable[163] = (nint)(delegate*<int, object>)(&NewPadding163);
            designerCallTable[164] = (nint)(delegate*<Control, Padding, void>)(&SetPadding164);
            designerCallTable[165] = (nint)(delegate*<FlowLayoutPanel, bool, void>)(&SetWrapContents165);
            designerCallTable[166] = (nint)(delegate*<Control, Control.ControlCollection>)(&GetControls166);
            designerCallTable[167] = (nint)(delegate*<Control.ControlCollection, Control, void>)(&AddControl167);
            // Slot 168 takes an IButtonControl, so a Button such as the one from slot 102 can be
            // passed in directly.
            designerCallTable[168] = (nint)(delegate*<Form, IButtonControl, void>)(&SetFormButton168);
            // Slot 169 returns a boxed SizeF, which must be unboxed before slot 170 sets it.
            // WinForms scales the form by comparing AutoScaleDimensions with the measurement
            // chosen by the AutoScaleMode set at 171.
            designerCallTable[169] = (nint)(delegate*<float, float, object>)(&NewSizeF169);
            designerCallTable[170] = (nint)(delegate*<ContainerControl, SizeF, void>)(&SetAutoScaleDimensions170);
            designerCallTable[171] = (nint)(delegate*<ContainerControl, AutoScaleMode, void>)(&SetAutoScaleMode171);
            designerCallTable[172] = (nint)(delegate*<Control, Color, void>)(&SetColor172);
            designerCallTable[173] = (nint)(delegate*<int, int, object>)(&NewSize173);
            // Slot 173 produces a boxed Size that slot 174 applies as the form's client area,
            // which excludes the title bar and borders.
            designerCallTable[174] = (nint)(delegate*<Form, Size, void>)(&SetClientSize174);
            designerCallTable[175] = (nint)(delegate*<Control, Control.ControlCollection>)(&GetControls175);
            designerCallTable[176] = (nint)(delegate*<Control.ControlCollection, Control, void>)(&AddControl176);
            designerCallTable[177] = (nint)(delegate*<string, float, Font>)(&NewFont177);
            designerCallTable[178] = (nint)(delegate*<Control, Font, void>)(&SetFont178);
            designerCallTable[179] = (nint)(delegate*<Form, FormBorderStyle, void>)(&SetFormBorderStyle179);
            designerCallTable[180] = (nint)(delegate*<Form, bool, void>)(&SetFormFlag180);
            designerCallTable[181] = (nint)(delegate*<Form, bool, void>)(&SetFormFlag181);
            designerCallTable[182] = (nint)(delegate*<Control, Size, void>)(&SetSize182);
            designerCallTable[183] = (nint)(delegate*<Control, string, void>)(&SetString183);
            designerCallTable[184] = (nint)(delegate*<Form, bool, void>)(&SetFormFlag184);
            designerCallTable[185] = (nint)(delegate*<Form, FormStartPosition, void>)(&SetStartPosition185);
            designerCallTable[186] = (nint)(delegate*<Control, string, void>)(&SetString186);
            designerCallTable[187] = (nint)(delegate*<object, nint, EventHandler>)(&NewEventHandler187);
            designerCallTable[188] = (nint)(delegate*<Form, EventHandler, void>)(&AddFormEventHandler188);
            // The closing slots end initialization, resume layout on three controls and perform
            // one layout pass. Their order mirrors the opening slots 17 through 23 in reverse.
            designerCallTable[189] = (nint)(delegate*<ISupportInitialize, void>)(&EndInit189);
            designerCallTable[190] = (nint)(delegate*<Control, bool, void>)(&ResumeLayout190);
            designerCallTable[191] = (nint)(delegate*<Control, bool, void>)(&ResumeLayout191);
            designerCallTable[192] = (nint)(delegate*<Control, void>)(&PerformLayout192);
            designerCallTable[193] = (nint)(delegate*<Control, bool, void>)(&ResumeLayout193);
        }
    }
}

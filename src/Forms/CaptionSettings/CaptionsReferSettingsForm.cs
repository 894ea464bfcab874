/*
 * Hosts the WPF caption settings control, built from a Word Document, in a borderless, rounded
 * WinForms window and supplies the window behaviour a border would otherwise give. The constructor
 * builds the control, wires its close, maximize, minimize, mouse-down and always-on-top requests
 * to the form, and starts a timer that fades the form in from zero opacity. Closing fades it out
 * and clears the add-in's visibility flag. WndProc maps the pointer to edges, corners or a
 * 32-pixel caption strip through getMosuePosition, and each resize or paint rebuilds the rounded
 * clipping region at the current size.
 */
using NorroRio.Constants;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Microsoft.Office.Interop.Word;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace NorroRio.Forms.CaptionSettings
{
    public class CaptionsReferSettingsForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// Written only by getMosuePosition; each call updates the flags up to and including the
        /// first match, and the later ones keep their earlier values.
        /// </summary>
        bool Above, right, Under, left;    // booleans for the moving and resizing
        bool Right_above, Right_under, Left_under, Left_above;
        /// <summary>
        /// When false, WndProc skips all custom hit testing and the base form handles every
        /// message.
        /// </summary>
        bool resizableForm = true;
        /// <summary>
        /// The radius is doubled for the region's corner ellipse, so 10 gives 20-by-20 corners; the
        /// border size becomes the form's padding.
        /// </summary>
        int formBorderRadius = 10, formBorderSize = 5;
        Color formBorderColor = ColorsApp.PrimaryColor;
        /// <summary>
        /// Thickness is how near, in client pixels, the pointer must be to an edge to count as on
        /// it; Area is how far it must be from that edge's ends to count as a side rather than a
        /// corner.
        /// </summary>
        int Thickness = 10, Area = 8;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Timer timerOpenAnimation;
        private System.Windows.Forms.Integration.ElementHost elementHost1;

        /// <summary>
        /// Only AW_HIDE combined with AW_BLEND is passed in this code, for the fade when the form
        /// closes.
        /// </summary>
        [Flags]
        enum AnimateWindowFlags
        {
            AW_HOR_POSITIVE = 0x00000,
            AW_HOR_NEGATIVE = 0x00002,
            AW_VER_POSITIVE = 0x00004,
            AW_VER_NEGATIVE = 0x00008,
            AW_CENTER = 0x00010,
            AW_HIDE = 0x10000,
            AW_ACTIVATE = 0x20000,
            AW_SLIDE = 0x40000,
            AW_BLEND = 0x80000
        }
        [DllImport("user32.dll")]
        static extern bool AnimateWindow(IntPtr hWnd, int time, AnimateWindowFlags flags);
        [DllImport("user32.DLL", EntryPoint = "ReleaseCapture")]
        private extern static void releaseCapture();
        [DllImport("user32.DLL", EntryPoint = "SendMessage")]
        private extern static void sendMessage(System.IntPtr hWnd, int wMsg, int wParam, int lParam);
        [DllImport("Gdi32.dll", EntryPoint = "CreateRoundRectRgn")]
        private static extern IntPtr CreateRoundRectRgn
        (
            int nLeftRect,
            int nTopRect,
            int nRightRect,
            int nBottomRect,
            int nWidtEllipse,
            int nHeighEllipse
        );
        [DllImport("Gdi32.dll", EntryPoint = "DeleteObject")]
        private static extern bool DeleteObject(IntPtr hObject);

        public CaptionSettingsControl captionSettingsControl;
        /// <summary>
        /// Order matters: InitializeComponent creates captionSettingsControl and the timer that
        /// every later subscription and the Enabled set rely on.
        /// </summary>
        public CaptionsReferSettingsForm(Document doc)
        {

            InitializeComponent(doc);
            DedicatedFunctions.setManualScale(this,dialogDefaultSize:new System.Drawing.Size(370,600) ,minimumSize: new System.Drawing.Size(300, 485));
            CenterToScreen();
            FormClosing += (sender, e) =>
            {
                // Runs before the form is destroyed, so the handle is still valid for the 100 ms
                // blend-out.
                AnimateWindow(this.Handle, 100, AnimateWindowFlags.AW_HIDE | AnimateWindowFlags.AW_BLEND);
                Globals.ThisAddIn.CaptionsReferSettingsFormVisible = false;
            };
            // The hosted control is docked to fill, so the padding leaves a five-pixel strip of
            // the back colour around it as the border.
            Padding = new System.Windows.Forms.Padding(formBorderSize); // be the border
            BackColor = formBorderColor; // equal to your border color
            // Starts invisible; the timer enabled below raises opacity in steps.
            Opacity = 0;
            setDoubleBuffer(this.elementHost1, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            IntPtr roundRegion = CreateRoundRectRgn(1, 1, Width, Height, formBorderRadius * 2, formBorderRadius * 2);
            Region = Region.FromHrgn(roundRegion);
            DeleteObject(roundRegion);

            timerOpenAnimation.Enabled = true;
            captionSettingsControl.CloseFormRequest += () => { closeForm(); };
            captionSettingsControl.MaximizeStateFormRequest += () =>
            {
                // A request while minimized matches neither branch and does nothing.
                if (WindowState == FormWindowState.Normal)
                {
                    WindowState = FormWindowState.Maximized;
                }
                else if(WindowState ==FormWindowState.Maximized)
                {
                    WindowState = FormWindowState.Normal;
                }
            };
            captionSettingsControl.MinimizeStateFormRequest += () =>
            {
                WindowState = FormWindowState.Minimized;
            };
            captionSettingsControl.MouseDown += CaptionSettingsControl_MouseDown;
            captionSettingsControl.toggleButtonAlwaysOnTop.Click += ToggleButtonAlwaysOnTop_Click;
            // Checking the toggle together with setting TopMost keeps the two in step from the
            // first show.
            captionSettingsControl.toggleButtonAlwaysOnTop.IsChecked = true;
            TopMost = true;
        }
        private void ToggleButtonAlwaysOnTop_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so a null value falls to the else branch and clears
            // TopMost.
            if (captionSettingsControl.toggleButtonAlwaysOnTop.IsChecked == true)
            {
                TopMost = true;
            }
            else
            {
                TopMost = false;
            }
        }
        void closeForm()
        {
            GC.Collect();
            // Close raises FormClosing, so the fade-out and the visibility flag reset run on this
            // path too.
            Close();
        }
        /// <summary>
        /// Capture is released before the message is sent to this form's handle.
        /// </summary>
        private void CaptionSettingsControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            releaseCapture();
            sendMessage(Handle, 0x112, 0xf012, 0);
        }
        /// <summary>
        /// Control.DoubleBuffered is protected, so it is set through reflection; any exception is
        /// swallowed, so a failed set goes unnoticed.
        /// </summary>
        private static void setDoubleBuffer(System.Windows.Forms.Control ctrl, bool DoubleBuffered)
        {
            try
            {
                // Set Optimized Double Buffer to reduce flickering
                typeof(System.Windows.Forms.Control).InvokeMember("DoubleBuffered", System.Reflection.BindingFlags.SetProperty | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance, null, ctrl, new object[] { DoubleBuffered });
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Returns a, r, u or l for the top, right, bottom and left sides, ra, ru, lu or la for
        /// corners, or an empty string otherwise. Sides are tested first, and a corner needs the
        /// point inside the Area inset on both axes. With a 370-by-600 client, (5,5) fails every
        /// side test and returns la, while (9,5) is past the inset horizontally and returns a.
        /// </summary>
        public string getMosuePosition(System.Drawing.Point mouse, System.Windows.Forms.Form form)
        {
            bool xmove = mouse.X > Area && mouse.X < form.ClientRectangle.Width - Area;
            bool ymove = mouse.Y > Area && mouse.Y < form.ClientRectangle.Height - Area;
            bool above = mouse.Y <= Thickness;
            bool R = mouse.X >= form.ClientRectangle.Width - Thickness;
            bool U = mouse.Y >= form.ClientRectangle.Height - Thickness;
            bool L = mouse.X <= Thickness;

            Above = (above && xmove);
            if (Above)
                return "a";
            right = R && ymove;
            if (right)
                return "r";
            Under = (U && xmove);
            if (Under)
                return "u";
            left = L && ymove;
            if (left)
                return "l";
            Right_above = (R && !ymove && above && !xmove);
            if (Right_above)
                return "ra";
            Right_under = (R && !ymove && U && !xmove);
            if (Right_under)
                return "ru";
            Left_under = (L && !ymove && U && !xmove);
            if (Left_under)
                return "lu";
            Left_above = (L && !ymove && above && !xmove);
            if (Left_above)
                return "la";
            return "";
        }
        protected override void WndProc(ref Message m)
        {
            if (resizableForm)
            {
                // The short casts sign-extend each 16-bit half so negative screen coordinates stay
                // negative.
                long wmMouse = m.LParam.ToInt64();                           // variable of the mouse position 
                int y = (short)((wmMouse & 0xFFFF0000L) >> 16);              // variable for the Y coordinate
                int x = (short)(wmMouse & 0x0000FFFFL);                      // variable for the X coordinate
                // The hit-test message carries screen coordinates, while getMosuePosition compares
                // against client sizes.
                System.Drawing.Point mouse = PointToClient(new System.Drawing.Point(x, y)); // variable to hold the mouse coordinates
                if (m.Msg == 0x84)                                           // case of wm_nchittest which returns the position of the mouse 
                {
                    // Every value getMosuePosition can return has a case, so a hit-test message
                    // never reaches base.WndProc while resizing is enabled.
                    switch (getMosuePosition(mouse, this))                 // switch case to define the mouse position
                    {
                        case "l":
                            m.Result = (IntPtr)HitTest.HTLEFT;                   // we are on the left of the creen
                            return;
                        case "r":
                            m.Result = (IntPtr)HitTest.HTRIGHT;                  // Right case
                            return;
                        case "a":
                            m.Result = (IntPtr)HitTest.HTTOP;                    // above case
                            return;
                        case "la":
                            m.Result = (IntPtr)HitTest.HTTOPLEFT;                // in left_above case
                            return;
                        case "ra":
                            m.Result = (IntPtr)HitTest.HTTOPRIGHT;               // in right_above case
                            return;
                        case "u":
                            m.Result = (IntPtr)HitTest.HTBOTTOM;                 // in under case
                            return;
                        case "lu":
                            m.Result = (IntPtr)HitTest.HTBOTTOMLEFT;             // in left_under case
                            return;
                        case "ru":
                            m.Result = (IntPtr)HitTest.HTBOTTOMRIGHT;            // in right_under case
                            return;
                        case "":
                            // The top 32 client pixels outside the resize bands act as a title
                            // bar, since the form has no border of its own.
                            m.Result = mouse.Y < 32 ? (IntPtr)HitTest.HTCAPTION : (IntPtr)HitTest.HTCLIENT;                    // no resize we stay in the same position
                            return;
                    }
                }
            }
            base.WndProc(ref m);
        }
        // refresh the form when the resize is ended
        protected override void OnResizeEnd(EventArgs e)
        {
            base.OnResizeEnd(e);
            // Refresh repaints the form, and OnPaint then rebuilds the rounded region at the final
            // size.
            Refresh();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Same for any size change, including maximize and restore, so the corners follow the
            // new bounds.
            Refresh();
        }

        private void Dragging_MouseDown(object sender, EventArgs e)
        {
            releaseCapture();
            sendMessage(Handle, 0x112, 0xf012, 0);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Skipped while minimized, so the region is only rebuilt from a visible size.
            if (this.WindowState != FormWindowState.Minimized)
            {
                // Region.FromHrgn copies the native region, so it is deleted here; the Region
                // setter disposes the one it replaces.
                IntPtr roundRegion = CreateRoundRectRgn(1, 1, Width, Height, formBorderRadius * 2, formBorderRadius * 2);
                Region = Region.FromHrgn(roundRegion);
                DeleteObject(roundRegion);
            }
        }

        private void timerOpenAnimation_Tick(object sender, EventArgs e)
        {
            // Ten steps of 0.1 take the form from invisible toward opaque; the timer stops once
            // Opacity reads exactly 1.
            Opacity += 0.1;
            if (Opacity == 1)
            {
                timerOpenAnimation.Enabled = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The fade timer was created with components as its container, so disposing components
            // also disposes the timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the hosted control from the Word document before the constructor subscribes to
        /// it, and makes a borderless right-to-left form with no control box, which is why the code
        /// above supplies its own resize, caption and window commands.
        /// </summary>
        private void InitializeComponent(Document doc)
        {
            components = new System.ComponentModel.Container();
            timerOpenAnimation = new System.Windows.Forms.Timer(components);
            elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            captionSettingsControl = new CaptionSettingsControl(doc);
            SuspendLayout();
            // 
            // timerOpenAnimation
            // 
            timerOpenAnimation.Interval = 1;
            timerOpenAnimation.Tick += new EventHandler(timerOpenAnimation_Tick);
            // 
            // elementHost1
            // 
            elementHost1.Dock = DockStyle.Fill;
            elementHost1.Location = new System.Drawing.Point(0, 0);
            elementHost1.Name = "elementHost1";
            elementHost1.Size = new System.Drawing.Size(800, 600);
            elementHost1.TabIndex = 0;
            elementHost1.Text = "elementHost1";
            elementHost1.Child = captionSettingsControl;
            // 
            // DocumentManagerForm
            // 
            ClientSize = new System.Drawing.Size(800, 600);
            ControlBox = false;
            Controls.Add(elementHost1);
            DoubleBuffered = true;
            FormBorderStyle = FormBorderStyle.None;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "DocumentManagerForm";
            RightToLeft = RightToLeft.Yes;
            ShowIcon = false;
            Text = "DocumentManagerForm";
            ResumeLayout(false);
        }
    }
}

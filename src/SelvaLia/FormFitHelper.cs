using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelvaLia
{
    /// <summary>
    /// Keeps designer-sized windows usable on screens with smaller work areas.
    /// The designer sizes remain the preferred defaults.
    /// </summary>
    public static class FormFitHelper
    {
        // Fits the form against the screen it is on now, and again once it loads.
        public static void FitToScreen(Form form)
        {
            if (form == null) return;
            // Returns early in the Windows Forms designer, so the stored designer size is never
            // altered.
            if (LicenseManager.UsageMode == LicenseUsageMode.Designtime) return;

            // The first pass only shrinks an oversized form. The Load pass runs with force set,
            // once the handle exists and the screen can be taken from the form itself.
            ApplyFit(form, GetWorkingArea(form), false);
            form.Load += delegate { ApplyFit(form, GetWorkingArea(form), true); };
        }

        // Sizes the dialog to an explicitly given working area (e.g. that of the
        // screen where the owner form is shown).
        public static void FitToWorkingArea(Form form, Rectangle workArea)
        {
            if (form == null) return;
            ApplyFit(form, workArea, true);
        }

        private static void ApplyFit(Form form, Rectangle wa, bool force)
        {
            // Any exception ends fitting silently and keeps whatever changes were already made.
            try
            {
                // An 8 px margin applies, with floors of 300×240. A 1366×728 work area gives
                // 1358×720, but a work area narrower than 308 px still allows 300 px.
                int margin = 8;
                int availW = Math.Max(300, wa.Width - margin);
                int availH = Math.Max(240, wa.Height - margin);

                // Without force, a form that already fits is left alone, including its docking and
                // scrolling.
                if (!force && form.Width <= availW && form.Height <= availH)
                    return;

                // Borders are measured before resizing, so the new client size can be derived from
                // the new outer size.
                int borderW = Math.Max(0, form.Width - form.ClientSize.Width);
                int borderH = Math.Max(0, form.Height - form.ClientSize.Height);

                form.SuspendLayout();
                try
                {
                    if (form.Width > availW) form.Width = availW;
                    if (form.Height > availH) form.Height = availH;
                }
                finally
                {
                    form.ResumeLayout(true);
                }
                form.PerformLayout();

                int clientW = Math.Max(1, form.Width - borderW);
                int clientH = Math.Max(1, form.Height - borderH);

                // Only direct children are checked. A bottom-docked control reaching below the
                // client area is pinned to the client bottom at full client width, and shortened if
                // it is taller than the client area. Once undocked, it is no longer matched on later
                // passes. (A second bottom-docked control stacked above the first stays docked.)
                foreach (Control c in form.Controls)
                {
                    if (c.Dock != DockStyle.Bottom) continue;
                    int h = Math.Min(c.Height, clientH);
                    int y = clientH - h;
                    if (c.Bottom > clientH || c.Width != clientW)
                    {
                        c.Dock = DockStyle.None; // take over bounds while attached to the bottom
                        c.Bounds = new Rectangle(0, y, clientW, h);
                    }
                }

                // keep any nested TabPage scrolling enabled
                // (never changes the SELECTED tab page).
                foreach (Control c in form.Controls)
                {
                    var tabs = c as TabControl;
                    if (tabs == null) continue;
                    foreach (TabPage page in tabs.TabPages)
                        if (!page.AutoScroll) page.AutoScroll = true;
                }

                // AutoScroll is on only while an action button would be cut off, and it is turned
                // off again when none is.
                bool wantScroll = HasButtonOutOfView(form, clientW, clientH);
                if (form.AutoScroll != wantScroll) form.AutoScroll = wantScroll;
            }
            catch { }
        }

        // only action-looking buttons count as "out of view" for the AutoScroll decision.
        private static bool IsActionButton(Button b)
        {
            // The match is exact and case-sensitive, so text such as "&OK" does not count.
            string t = b.Text;
            return t == "确定" || t == "取消" || t == "关闭" || t == "OK" || t == "Cancel" || t == "Close";
        }

        private static bool HasButtonOutOfView(Form form, int clientW, int clientH)
        {
            bool vis = form.Visible;
            foreach (Control c in form.Controls)
            {
                Button b = c as Button;
                if (b != null)
                {
                    // before the form is shown every button counts; afterwards only visible ones.
                    if (IsActionButton(b) && (!vis || b.Visible) && IsOutOfView(form, b, clientW, clientH)) return true;
                    continue;
                }
                // Buttons inside a bottom-docked container count whatever their text.
                if (c.Dock != DockStyle.Bottom) continue;
                foreach (Control inner in c.Controls)
                {
                    if (inner is Button && (!vis || inner.Visible) && IsOutOfView(form, inner, clientW, clientH)) return true;
                }
            }
            return false;
        }

        // walk a control's ancestor chain up to (but not including) the form
        // itself, accumulating Left/Top so parent-relative positions resolve to
        // form-client-relative positions.
        private static bool IsOutOfView(Form form, Control c, int clientW, int clientH)
        {
            int x = c.Left, y = c.Top;
            Control p = c.Parent;
            // The 32-level cap ends the walk even when the parent chain is unusually deep.
            for (int i = 0; p != null && p != form && i++ < 32; p = p.Parent)
            {
                x += p.Left;
                y += p.Top;
            }
            // A 1 px overhang past the right or bottom edge still counts as in view.
            return y < 0 || x < 0 || y + c.Height > clientH + 1 || x + c.Width > clientW + 1;
        }

        /// <summary>
        /// Tries the form's own screen first, then the screen under its bounds, then the primary
        /// screen. 1024×768 is used only if all of those throw.
        /// </summary>
        private static Rectangle GetWorkingArea(Form form)
        {
            try
            {
                if (form.IsHandleCreated) return Screen.FromControl(form).WorkingArea;
                if (form.Bounds.Width > 0 && form.Bounds.Height > 0) return Screen.FromRectangle(form.Bounds).WorkingArea;
            }
            catch { }
            try { return Screen.PrimaryScreen.WorkingArea; }
            catch { return new Rectangle(0, 0, 1024, 768); }
        }
    }
}

using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace RevisionAnalyser.Global
{
    /// <summary>
    /// Registers and frees system-wide hotkeys for a form; the form receives WM_HOTKEY with the id in
    /// WParam.
    /// </summary>
    public static class HotKeyRegister
    {
        public const int WM_HOTKEY = 0x0312;

        private const uint MOD_CONTROL = 0x2;

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, uint fsModifiers, uint vk);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);

        /// <summary>
        /// Returns false when the key could not be registered: taken by another program, or, as
        /// under Mono, no user32 entry point to register it with.
        /// </summary>
        public static bool RegisterHotKey(Form form, Keys key, int id)
        {
            uint modifiers = 0;
            if ((key & Keys.Control) == Keys.Control)
            {
                modifiers |= MOD_CONTROL;
            }

            try
            {
                return RegisterHotKey(form.Handle, id, modifiers, (uint)(key & Keys.KeyCode));
            }
            catch (EntryPointNotFoundException)
            {
                return false;
            }
            catch (DllNotFoundException)
            {
                return false;
            }
        }

        /// <summary>
        /// Frees a key registered for the form with this id, so other programs receive it again.
        /// </summary>
        public static bool UnregisterHotKey(Form form, int id)
        {
            try
            {
                return UnregisterHotKey(form.Handle, id);
            }
            catch (EntryPointNotFoundException)
            {
                return false;
            }
            catch (DllNotFoundException)
            {
                return false;
            }
        }
    }
}

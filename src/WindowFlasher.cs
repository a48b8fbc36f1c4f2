/*
 * Makes a WinForms window flash repeatedly by calling the user32 FlashWindow function on each tick
 * of a Windows Forms timer. The window handle is taken once in the constructor, and every tick
 * toggles the flash and raises WindowFlashed with the form as sender. StartFlashing and
 * StopFlashing change the timer only when isActive shows a state change. The finalizer clears
 * subscribers and stops the timer.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Seldarel.AlnoNex
{
    public class WindowFlasher
    {
        // Use this method to make your window flash.
        [DllImport("user32.dll")]
        private static extern long FlashWindow(IntPtr hwnd, bool invert);

        private Timer timer;
        private bool isActive;

        public delegate void WindowFlashHandler(object sender, EventArgs ea);
        public event WindowFlashHandler WindowFlashed;

        /// <summary>
        /// creates a flashing window
        /// </summary>
        public WindowFlasher(Form window, int intervalInMs)
        {
            // Reading Form.Handle creates the window handle if it does not exist yet; the timer
            // callback then reuses this captured value.
            IntPtr windowHwnd = window.Handle;

            timer = new Timer();
            timer.Interval = intervalInMs;

            timer.Tick += (sender, e) =>
            {
                // Passing true inverts the window's flash state, so successive ticks alternate it.
                FlashWindow(windowHwnd, true);
                WindowFlashed?.Invoke(window, new EventArgs());
            };
        }

        /// <summary>
        /// Removes subscribers before stopping, so no further WindowFlashed events are raised
        /// through this object.
        /// </summary>
        ~WindowFlasher()
        {
            WindowFlashed = null;
            StopFlashing();
            timer = null;
        }

        /// <summary>
        /// Starts the flashing window
        /// </summary>
        public void StartFlashing()
        {
            // The flag keeps repeated calls from restarting the timer.
            if (!isActive)
            {
                timer.Start();
                isActive = true; 
            }
        }

        /// <summary>
        /// Stops the flashing window
        /// </summary>
        public void StopFlashing()
        {
            if (isActive)
            {
                isActive = false;
                timer.Stop();
            }
        }

        public bool IsActive => isActive;
    }
}

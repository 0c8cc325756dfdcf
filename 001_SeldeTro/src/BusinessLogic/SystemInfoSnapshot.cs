/*
 * Static helpers that read operating system and display details: OS description and architecture
 * through RuntimeInformation, the list of screens, the primary screen bounds, and a Graphics
 * object for the desktop. The step methods share one calling convention: they take their working
 * variables by reference, write the next step number into state or a marker into resumeState, and
 * return null, except the two Return steps, which hand back the accumulated result string. The
 * graphics steps create the desktop Graphics, test it for null, and dispose it or skip disposal.
 */
using System;
using System.Drawing;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;

namespace SeldeTro.BusinessLogic
{
    public static class SystemInfoSnapshot
    {
        private static Architecture GetOsArchitecture()
        {
            return RuntimeInformation.OSArchitecture;
        }

        private static string IntToText(ref int value)
        {
            return value.ToString();
        }

        private static Screen[] GetAllScreens()
        {
            return Screen.AllScreens;
        }

        private static string ArchitectureToText(ref Architecture architecture)
        {
            return architecture.ToString();
        }

        /// <summary>
        /// Hands back the finished screen text and sets resumeState to 5.
        /// </summary>
        private static string ScreenStepReturn(ref int state, ref int resumeState, ref int spare, Exception error, ref Rectangle? empty, ref Rectangle? bounds, ref object boxed, ref string result, ref DefaultInterpolatedStringHandler text, ref Rectangle rectangle)
        {
            string value = result;
            resumeState = 5;
            return value;
        }

        /// <summary>
        /// Path taken when there is no Graphics to dispose; only sets resumeState to 1.
        /// </summary>
        private static string GraphicsStepSkip(ref int state, ref int resumeState, ref int spare, Exception error, ref Graphics graphics, ref int count, ref DefaultInterpolatedStringHandler text, ref object boxed, ref string result)
        {
            resumeState = 1;
            return default;
        }

        /// <summary>
        /// Plain concatenation; a null part is treated as empty.
        /// </summary>
        private static string Concat4(string first, string second, string third, string fourth)
        {
            return first + second + third + fourth;
        }

        private static string GetOsDescription()
        {
            return RuntimeInformation.OSDescription;
        }

        /// <summary>
        /// Releases the Graphics made by GraphicsStepCreate; it must only run after
        /// GraphicsStepCheck found it non-null.
        /// </summary>
        private static string GraphicsStepDispose(ref int state, ref int resumeState, ref int spare, Exception error, ref Graphics graphics, ref int count, ref DefaultInterpolatedStringHandler text, ref object boxed, ref string result)
        {
            graphics.Dispose();
            resumeState = 1;
            return default;
        }

        private static string GraphicsStepCheck(ref int state, ref int resumeState, ref int spare, Exception error, ref Graphics graphics, ref int count, ref DefaultInterpolatedStringHandler text, ref object boxed, ref string result)
        {
            int num;
            if (graphics != null)
            {
                num = 0;
            }
            else
            {
                num = 1;
            }
            // A non-null Graphics gives state 8, a null one gives 9.
            state = num * 1 + 8;
            return default;
        }

        private static string GraphicsStepCreate(ref int state, ref int resumeState, ref int spare, Exception error, ref Graphics graphics, ref int count, ref DefaultInterpolatedStringHandler text, ref object boxed, ref string result)
        {
            // IntPtr.Zero as the window handle gives a Graphics for the whole desktop, which the
            // caller owns and must dispose.
            graphics = Graphics.FromHwnd(IntPtr.Zero);
            state = 6;
            return default;
        }

        private static string ScreenStepReadBounds(ref int state, ref int resumeState, ref int spare, Exception error, ref Rectangle? empty, ref Rectangle? bounds, ref object boxed, ref string result, ref DefaultInterpolatedStringHandler text, ref Rectangle rectangle)
        {
            // PrimaryScreen can be null, e.g. when no display is attached.
            Screen screen = Screen.PrimaryScreen;
            Rectangle? rectangle2;
            if (screen == null)
            {
                empty = new Rectangle?();
                rectangle2 = empty;
            }
            else
            {
                rectangle2 = new Rectangle?(screen.Bounds);
            }
            Rectangle? primaryBounds = rectangle2;
            bounds = primaryBounds;
            // Bounds found gives state 2; none gives state 1.
            state = (bounds.HasValue ? 1 : 0) * 1 + 1;
            return default;
        }

        /// <summary>
        /// Hands back the finished graphics text and sets resumeState to 0.
        /// </summary>
        private static string GraphicsStepReturn(ref int state, ref int resumeState, ref int spare, Exception error, ref Graphics graphics, ref int count, ref DefaultInterpolatedStringHandler text, ref object boxed, ref string result)
        {
            string value = result;
            resumeState = 0;
            return value;
        }
    }
}

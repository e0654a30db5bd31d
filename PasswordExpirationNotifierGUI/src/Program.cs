/*
 * Starts the configuration tool: tracing is set up only in Debug builds, then the main form runs
 * on an STA thread, and any exception that escapes is shown in a dialog.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using ElreVan.Utilities;
using ElreVan.CustomDialog;

namespace PasswordExpirationNotifierGUI
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [STAThread]
        static void Main()
        {
            // Debug.IsDebug is fixed at build time, so Release builds never initialise tracing.
            if (Debug.IsDebug())
                Tracer.InitializeTracing("PasswordExpirationNotifierGUI");
            try
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);

                Application.Run(new Form1());
            }
            catch (Exception ex)
            {
                // An exception leaving Application.Run is shown with its message and stack trace,
                // and the program ends once the dialog is closed.
                ExceptionDialog dialog = new ExceptionDialog();
                dialog.SetExceptionMessage(ex.Message);
                dialog.SetExceptionTraceStack(ex.StackTrace);
                dialog.ShowDialog();
            }
        }
    }
}

/*
 * Checks the texts KeyManager shows for its latest error: the message for a refused Login, and a
 * generic line with the number for a code set through a subclass. ShownMessage runs the display on
 * its own STA thread and lifts the text out of the open message box.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using HaspKeyManager;
using Xunit;

namespace RaltaLia.Tests
{
    public class KeyManagerTests
    {
        private class ProbedKeyManager : KeyManager
        {
            public ProbedKeyManager() : base(ProductId.LVSimEmsWeb) { }
            /// <summary>
            /// Exposes the protected errorCode field, so a test can set any code without a key.
            /// </summary>
            public void SetErrorCode(int code) { errorCode = code; }
        }

        [Fact]
        public void RefusedLoginShowsTheTextOfItsCode()
        {
            var keyManager = new ProbedKeyManager();
            Assert.False(keyManager.Login());
            Assert.Equal("Invalid command.", ShownMessage(keyManager.ShowLatestErrorMessage));
        }

        [Fact]
        public void CodeWithoutOwnTextShowsItsNumber()
        {
            var keyManager = new ProbedKeyManager();
            keyManager.SetErrorCode(400);
            Assert.Equal("Error Code = 400", ShownMessage(keyManager.ShowLatestErrorMessage));
        }

        // Runs show() on its own UI thread; a timer in the dialog's loop reads the text of the
        // open message box (Mono's MessageBoxForm keeps it in msgbox_text) and closes it.
        private static string ShownMessage(Action show)
        {
            string text = null;
            Exception error = null;
            var thread = new Thread(() =>
            {
                // A Windows Forms timer ticks through the thread's message loop, which the modal
                // message box runs, so it fires while show() is still blocked.
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    foreach (Form form in Application.OpenForms)
                    {
                        FieldInfo field = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        // Forms without a msgbox_text field are skipped.
                        if (field == null) continue;
                        text = (string)field.GetValue(form);
                        timer.Stop();
                        form.Close();
                        return;
                    }
                };
                timer.Start();
                // An exception from show is kept and rethrown on the test thread after Join, with
                // the original as the inner exception.
                try { show(); } catch (Exception ex) { error = ex; }
                timer.Dispose();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            // If no box is found and closed, the thread stays blocked and the test fails after 20
            // s.
            Assert.True(thread.Join(20000), "the message box was not closed");
            if (error != null) throw new Exception("show failed", error);
            return text;
        }
    }
}

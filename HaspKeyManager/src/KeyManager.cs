/*
 * Checks a hardware key through a HardLock wrapper that is built for one product number, and keeps
 * the wrapper's last result code in errorCode. Login and IsHaspKeyDetected each overwrite that
 * code and return true only when it is 0. ShowLatestErrorMessage then turns the stored code into a
 * translated message box, so it should follow one of those two calls.
 */
using System.Windows.Forms;

using System.Security.Permissions;
using System.Resources;

using HaspKeyManager.Resources.Translation;

namespace HaspKeyManager
{
    /// <summary>
    /// Each value is cast to int and passed to the wrapper constructor, so changing a number
    /// changes which product the wrapper is given.
    /// </summary>
    public enum ProductId
    {
        Hasp_Universal = 300,

        LVSimEmsWeb = 307,
        ScadaEms = 2,
    }

    public class KeyManager
    {
        protected HardLock.HardLockWrapper hardLockWrapper;
        /// <summary>
        /// Starts at 0, so calling ShowLatestErrorMessage before any check shows the ErrorCode0
        /// text.
        /// </summary>
        protected int errorCode;

        /// <param name="product">
        /// Hasp_Universal		The universal CreationToolKit HardLock protection
        /// ScadaEms		The Scada product
        ///	LVSimEmsWeb		The LVSim EMS Web Server licensing
        /// </param>
        public KeyManager(ProductId product)
        {
            hardLockWrapper = new HardLock.HardLockWrapper((int)product);
        }

        public bool Login()
        {
            // Any nonzero result counts as failure and stays stored for ShowLatestErrorMessage.
            errorCode = hardLockWrapper.check();
            return errorCode == 0;
        }

        public void Logout()
        {
            // errorCode is left unchanged, so the last check result can still be shown after
            // logging out.
            hardLockWrapper.logout();
        }

        public bool IsHaspKeyDetected()
        {
            // Overwrites the Login result, so a later message reports this call instead.
            errorCode = hardLockWrapper.IsHaspKeyAvailable();
            return errorCode == 0;
        }

        public void ShowLatestErrorMessage()
        {
            string strMsg = "";

            switch(errorCode)
            {
                case 0:
                    strMsg = Strings.ErrorCode0;
                    break;
                case 4:
                    strMsg = Strings.ErrorCode4;
                    break;
                case 5:
                    strMsg = Strings.ErrorCode5;
                    break;
                case 7:
                    strMsg = Strings.ErrorCode7;
                    break;
                case 14:
                    strMsg = Strings.ErrorCode14;
                    break;
                case 18:
                    strMsg = Strings.ErrorCode18;
                    break;
                case 31:
                    strMsg = Strings.ErrorCode31;
                    break;
                case 37:
                    strMsg = Strings.ErrorCode37;
                    break;
                case 38:
                    strMsg = Strings.ErrorCode38;
                    break;
                case 39:
                    strMsg = Strings.ErrorCode39;
                    break;
                case 51:
                    strMsg = Strings.ErrorCode51;
                    break;
                case 53:
                    strMsg = Strings.ErrorCode53;
                    break;
                case 64:
                    strMsg = Strings.ErrorCode64;
                    break;
                // Any code without its own case, including a negative one, shows the UnknownError
                // text with the code number.
                default:
                    strMsg = string.Format(Strings.UnknownError, errorCode);
                    break;
            }

            // The box is modal and blocks the calling thread until the user presses OK.
            MessageBox.Show(strMsg, Strings.ErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}

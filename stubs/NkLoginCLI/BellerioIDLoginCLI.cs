/*
 * Stand-in for the account sign-in client library (the sign-in service is not rebuilt here).
 * It keeps the sign-in state of this process in memory: Login signs in, Logout signs out, and
 * the other calls answer from that state. It contacts no server and grants no licence.
 */
using System;

namespace NkLoginCLI
{
    /// <summary>
    /// Outcome of the last sign-in, as GetLoginState reports it.
    /// </summary>
    public enum LoginState
    {
        NOT_SAVED,
        INVALID_ACCESS_TOKEN,
        REQUESTED_GRANT_AGAIN,
        CLICKED_CLOSE_BUTTON,
        LOGIN_STATE_LOGGED_IN_OFFLINE,
        LOGIN_STATE_LOGGED_IN_OFFLINE_WITH_HISTORY
    }

    /// <summary>
    /// Scale of the sign-in window.
    /// </summary>
    public enum ViewScale
    {
    }

    /// <summary>
    /// The account client: signs the user of this machine in and out.
    /// </summary>
    public class BellerioIDLoginCLI
    {
        private readonly bool _globalServer;
        private bool _signedIn;
        private LoginState _state = LoginState.NOT_SAVED;
        private string _bellerioID = string.Empty;
        private string _lastError = string.Empty;

        public BellerioIDLoginCLI(bool globalServer = true)
        {
            _globalServer = globalServer;
        }

        /// <summary>
        /// Signs in as the user of this machine. Nothing is saved between runs, so the sign-in is
        /// always made afresh and the state becomes NOT_SAVED.
        /// </summary>
        public bool Login(ViewScale scale)
        {
            _signedIn = true;
            _state = LoginState.NOT_SAVED;
            _bellerioID = Environment.UserName;
            _lastError = string.Empty;
            return true;
        }

        /// <summary>
        /// Signs out, which makes the access token of the sign-in invalid; fails when nobody is
        /// signed in.
        /// </summary>
        public bool Logout()
        {
            if (!_signedIn)
            {
                _lastError = "NotSignedIn";
                return false;
            }
            _signedIn = false;
            _state = LoginState.INVALID_ACCESS_TOKEN;
            _bellerioID = string.Empty;
            _lastError = string.Empty;
            return true;
        }

        public LoginState GetLoginState()
        {
            return _state;
        }

        public bool IsGlobalServer()
        {
            return _globalServer;
        }

        /// <summary>
        /// The id of the signed-in user; empty when nobody is signed in.
        /// </summary>
        public string GetBellerioID()
        {
            return _bellerioID;
        }

        public string GetLastError()
        {
            return _lastError;
        }
    }
}

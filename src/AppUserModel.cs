/*
 * Connects the login view and input to the platform connection. The constructor listens for login
 * input. InnerInitialize subscribes to the connection's events, which are re-raised as OnLoggedIn
 * and OnLoggedOut on this model. Login errors go to the view, and a successful login closes the
 * view and checks the regulation status. Captcha checks, account creation and password reset are
 * wrapped in action objects and passed to the connection's TakeAction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace AssemblyCSharp
{
	public class AppUserModel : AppInnerModelBase
    {
        private ILoginView mView;

        private ILoginInput mInput;

        /// <summary>
        /// The login input is wired immediately, but connection events arrive only after
        /// InnerInitialize runs.
        /// </summary>
        public AppUserModel(AppMainModel model, ILoginView view, ILoginInput input) : base(model)
        {
            mView = view;
            mInput = input;
            mInput.Login += LoginInput;
        }

        public event EventHandler<PlatformLoggedInEventArgs> OnLoggedIn;

        public event EventHandler<EventArgs> OnLoggedOut;

        public void ValidateCaptcha(ICaptchaValidateEnabled request, Action<ICaptchaValidateEnabled> callback)
        {
            MainModel.Connection.TakeAction(new ValidateCaptchaAction(request, callback, MainModel.Connection));
        }

        /// <summary>
        /// When a session already exists, the request is marked as failed and returned through the
        /// callback without contacting the connection. A null callback then gets nothing back.
        /// </summary>
        public void CreateAccount(AppCreateAccountRequestData request, Action<AppCreateAccountRequestData> callback)
        {
            if (MainModel.Connection.IsLoggedIn)
            {
                request.HasError = true;
                request.Message = MainModel.NativeTermsDownload.AlreadyLoggedIn;
                if (callback != null)
                {
                    callback(request);
                }
                return;
            }
            MainModel.Connection.TakeAction(new CreateAccountAction(request, callback, MainModel.App, MainModel.Connection));
        }


        public void ForgotPassword(AppForgotPasswordRequest request, Action<AppForgotPasswordRequest> callback)
        {
            MainModel.Connection.TakeAction(new ForgotPasswordAction(request, callback, MainModel.Connection));
        }

        public void StartLoginFlow()
        {
            // Ignored unless the connection is initialized and no session exists.
            if (!MainModel.Connection.IsLoggedIn && MainModel.Connection.IsInitilzied)
            {
                mView.Open();
            }
        }

        /// <summary>
        /// The same guard as StartLoginFlow, so credentials entered before initialization or while
        /// logged in are dropped.
        /// </summary>
        private void LoginInput(Dictionary<string, string> data)
        {
            if (!MainModel.Connection.IsLoggedIn && MainModel.Connection.IsInitilzied)
            {
                MainModel.Connection.Login(data);
            }
        }

        public void Logout()
        {
            if (MainModel.Connection.IsLoggedIn)
            {
                MainModel.Connection.Logout();
            }
        }

        public override void InnerInitialize()
        {
            MainModel.Connection.OnInitialized += initialized;
            MainModel.Connection.OnLoggedIn += LoggedIn;
            MainModel.Connection.OnLoggedOut += LoggedOut;
            MainModel.Connection.OnError += OnError;
        }

        private void LoggedOut(object sender, EventArgs args)
        {
            if (OnLoggedOut != null)
            {
                OnLoggedOut(this, args);
            }
        }

        private void OnError(object sender, PlatformErrorEventArgs e)
        {
            // Only errors tagged with the exact, case-sensitive module "Login" are shown in the
            // login view.
            if(e.ErrorModule == "Login")
            {
                mView.DisplayErrorMessage(e.Message);
            }
        }

        private void LoggedIn(object sender, PlatformLoggedInEventArgs e)
        {
            mView.Close();
            if (OnLoggedIn != null)
            {
                OnLoggedIn(this, e);
            }
            // A status matching "approve" or "none" in any letter case passes. Null or any other
            // value, for example "Pending", opens the regulation notice: non-modal if
            // AllowNonRegulator is set, modal otherwise.
            string regulationStatus = MainModel.Connection.RegulationStatus;
            if(regulationStatus == null || (regulationStatus.ToLower() != "approve" && regulationStatus.ToLower() != "none"))
            {
                if (MainModel.Config.AllowNonRegulator)
                {
                    MainModel.App.View.RegulationNotification.Open();
                }
                else
                {
                    MainModel.App.View.RegulationNotification.OpenModal(null);
                }
            }
        }

        /// <summary>
        /// Subscribed in InnerInitialize, but initialization needs no action here.
        /// </summary>
        private void initialized(object sender, EventArgs args)
        {
        }
    }
}

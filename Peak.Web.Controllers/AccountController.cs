/*
 * Handles sign-in, sign-out and registration. Credentials are checked by the membership service;
 * on success the forms authentication service issues the cookie and the user is redirected to the
 * projects area. The GET login action also checks that an authenticated cookie still has a
 * matching session user, and signs out when it does not. It derives from Controller rather than
 * BaseController, so it has no Authorize filter and pushes no back links.
 */
using System;
using System.Web.Mvc;
using MvcContrib;
using Peak.Core;
using Peak.Resources;
using Peak.Web.Controllers.FormsAuthentication;
using Peak.Web.Controllers.Models;
using Peak.Web.Controllers.Providers;
using Peak.Web.Controllers.Services;
using SharpArch.Web.NHibernate;

namespace Peak.Web.Controllers
{
    public class AccountController : Controller
    {
        private readonly ISessionService _sessionService;
        private readonly IFormsAuthenticationService _formsAuthenticationService;
        private readonly IMembershipService _membershipService;

        public AccountController(ISessionService sessionService,
            IFormsAuthenticationService formsAuthenticationService,
            IMembershipService membershipService)
        {
            _sessionService = sessionService;
            _formsAuthenticationService = formsAuthenticationService;
            _membershipService = membershipService;
        }

        [AcceptVerbs(HttpVerbs.Get)]
        public ActionResult Login()
        {
            // A valid auth cookie while the session holds no user counts as a stale login. The
            // cookie is cleared and the form is shown again instead of redirecting.
            if (User.Identity.IsAuthenticated)
            {
                if (_sessionService.User == null)
                {
                    _formsAuthenticationService.SignOut();
                    return View();
                }
                return this.RedirectToAction<ProjectsController>(x => x.CheckDefault());
            }
            return View();
        }

        [AcceptVerbs(HttpVerbs.Post)]
        [Transaction]
        public ActionResult Login(LoginDataModel loginDataModel)
        {
            // Validation here is the model's own FluentValidation check, reached through
            // ModelBase.IsValid.
            if (!loginDataModel.IsValid())
                return View();

            if (!_membershipService.ValidateUser(loginDataModel.UserName, loginDataModel.Password))
            {
                // The error is attached only to the Password field, so the page does not say
                // whether the user name or the password was wrong.
                ModelState.AddModelError<LoginDataModel>(f => f.Password, ValidationErrors.InvalidUserNameOrPassword);
                return View();
            }

            _formsAuthenticationService.SignIn(loginDataModel.UserName, loginDataModel.RememberMe);

            // A ReturnUrl is followed only when it is app-relative; anything else falls through to
            // the default projects page.
            if (!string.IsNullOrEmpty(loginDataModel.ReturnUrl) && IsLocalUrl(loginDataModel.ReturnUrl))
                return Redirect(loginDataModel.ReturnUrl);

            return this.RedirectToAction<ProjectsController>(x => x.CheckDefault());
        }

        private static bool IsLocalUrl(string url)
        {
            if (string.IsNullOrEmpty(url))
                return false;
            if (url[0] == '/')
                return url.Length == 1 || (url[1] != '/' && url[1] != '\\');
            if (url.Length > 1 && url[0] == '~' && url[1] == '/')
                return url.Length == 2 || (url[2] != '/' && url[2] != '\\');
            return false;
        }

        [Transaction]
        public ActionResult Logout()
        {
            // The server session is abandoned before the cookie is removed, so state kept there,
            // such as the filter models the binders store, is dropped with the login.
            Session.Abandon();
            _formsAuthenticationService.SignOut();
            return this.RedirectToAction<AccountController>(x => x.Login());
        }

        [AcceptVerbs(HttpVerbs.Get)]
        public ActionResult CreateAccount()
        {
            return View();
        }

        [AcceptVerbs(HttpVerbs.Post)]
        [Transaction]
        public ActionResult CreateAccount(UserModel user)
        {
            if (!user.IsValid())
                return View(user);

            // CreateUser reports failures through its status value rather than an exception.
            CreateUserStatus createUserStatus = _membershipService.CreateUser(user.UserName, user.Password, user.Email);

            switch (createUserStatus)
            {
                case CreateUserStatus.Success:
                    // A new account is signed in straight away with a non-persistent cookie.
                    _formsAuthenticationService.SignIn(user.UserName, false);
                    return this.RedirectToAction<ProjectsController>(x => x.Index());

                case CreateUserStatus.DuplicateUserName:
                    ModelState.AddModelError<UserModel>(f => f.UserName, CreateUserStatusMessages.DuplicateUserName);
                    break;

                case CreateUserStatus.DuplicateEmail:
                    ModelState.AddModelError<UserModel>(f => f.Email, CreateUserStatusMessages.DuplicateEmail);
                    break;

                // Any status without its own case throws ArgumentOutOfRangeException, so a new
                // status value needs a case here.
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return View(user);
        }
    }
}

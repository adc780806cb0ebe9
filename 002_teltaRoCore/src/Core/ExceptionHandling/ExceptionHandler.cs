/*
 * Connects Enterprise Library exception policies to MvvmCross messaging. The static
 * HandleException packs a message key and a silent flag into a context dictionary and runs the
 * policy. The instance HandleException stores that dictionary per thread and calls the subclass's
 * Handle, where IsSilent and SetShown read and write it.
 */
using Microsoft.Practices.EnterpriseLibrary.ExceptionHandling;
using MvvmCross.Localization;
using MvvmCross.Plugin.Messenger;
using teltaRo.Core.Common.Core;
using System;
using System.Collections.Generic;
using System.Threading;

namespace teltaRo.Core.Core.ExceptionHandling
{
    public abstract class ExceptionHandler : IExceptionHandler
    {
        public const string MessengerKey = "messenger";
        public const string MsgKey = "msg";
        public const string ExceptionShown = "exceptionshown";
        public const string SilentKey = "silent";

        public ExceptionHandler()
        {
            // Default messenger from the resolver; a context entry under MessengerKey replaces it
            // for this and later calls.
            Messenger = Resolver.CurrentResolver.Resolve<IMvxMessenger>();
        }

        public abstract Exception Handle(Exception exception, string msgres);

        public IMvxMessenger Messenger { get; set; }

        /// <summary>
        /// Gets the text source.
        /// </summary>
        /// <value>
        /// The text source.
        /// </value>
        public IMvxLanguageBinder TextSource
        {
            get
            {
                return new MvxLanguageBinder(Constants.Instance.GeneralNamespace, Constants.Instance.ResourceFileName);
            }
        }

        /// <summary>
        /// Thread-local so that IsSilent and SetShown, called from inside Handle, see the
        /// dictionary of the call running on the same thread.
        /// </summary>
        private readonly ThreadLocal<IDictionary<string, object>> _context = new ThreadLocal<IDictionary<string, object>>();

        private IDictionary<string, object> Context { get => _context.Value; set => _context.Value = value; }

        public Exception HandleException(Exception exception, Guid handlingInstanceId, IDictionary<string, object> context)
        {
            string msgres = null;
            Context = context;
            if (context != null)
            {
                if (context.ContainsKey(MessengerKey))
                {
                    Messenger = context[MessengerKey] as IMvxMessenger;
                }
                if (context.ContainsKey(MsgKey))
                {
                    msgres = context[MsgKey] as string;
                }
            }

            // An exception whose context is already marked shown is returned untouched, so it is
            // not reported twice; an unmarked context gets the key set to false before Handle
            // runs.
            var shown = (bool?)false;
            if (context.ContainsKey(ExceptionShown))
            {
                shown = context[ExceptionShown] as bool?;
            }
            else
            {
                context[ExceptionShown] = false;
            }
            if (shown != null && shown.Value)
                return exception;

            return Handle(exception, msgres);
        }

        public void SetShown()
        {
            if (Context != null)
                Context[ExceptionShown] = true;
        }
        public bool IsSilent()
        {
            return (Context != null) && (bool)Context[SilentKey];
        }

        /// <summary>
        /// Static entry point: an empty or null msgres adds no message key, and silent is always
        /// stored. Returns whatever the library's policy call returns for the policy named
        /// "ExceptionPolicy".
        /// </summary>
        public static  bool HandleException(Exception exc, string msgres, bool silent = false)
        {
            Dictionary<string, object> ctx = new Dictionary<string, object>();
            if (!string.IsNullOrEmpty(msgres))
                ctx[MsgKey] = msgres;
            ctx[SilentKey] = silent;

            return ExceptionPolicy.HandleException(exc, "ExceptionPolicy", ctx);
        }
    }
}

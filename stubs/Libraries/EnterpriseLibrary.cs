// Stand-in for Enterprise Library 6 exception handling (Microsoft.Practices.EnterpriseLibrary.ExceptionHandling), in the portable
// shape the app uses (handlers get a context dictionary). A policy picks the entry for the exception's most specific type, runs
// its handlers in order (each gets the exception the previous one returned) and gives the post-handling action's answer:
// None: false; NotifyRethrow: true (rethrow recommended). No entry: true.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Practices.EnterpriseLibrary.ExceptionHandling
{
    /// <summary>
    /// Only two post-handling actions exist here. Enterprise Library also has ThrowNewException,
    /// which throws the exception that the handler chain returns.
    /// </summary>
    public enum PostHandlingAction
    {
        None,
        NotifyRethrow
    }

    public interface IExceptionHandler
    {
        Exception HandleException(Exception exception, Guid handlingInstanceId, IDictionary<string, object> context);
    }

    public class ExceptionHandlingException : Exception
    {
        public ExceptionHandlingException(string message) : base(message)
        {
        }
    }

    public class ExceptionPolicyEntry
    {
        private readonly PostHandlingAction _postHandlingAction;
        private readonly List<IExceptionHandler> _handlers;

        public ExceptionPolicyEntry(Type exceptionType, PostHandlingAction postHandlingAction, IEnumerable<IExceptionHandler> handlers)
        {
            ExceptionType = exceptionType;
            _postHandlingAction = postHandlingAction;
            _handlers = handlers.ToList();
        }

        public Type ExceptionType { get; }

        public bool Handle(Exception exceptionToHandle, IDictionary<string, object> context)
        {
            var handlingInstanceId = Guid.NewGuid();
            var chainException = exceptionToHandle;
            // If a handler throws, its exception leaves the chain as it is. Enterprise Library
            // wraps such a failure in an ExceptionHandlingException.
            foreach (var handler in _handlers)
                chainException = handler.HandleException(chainException, handlingInstanceId, context);
            return _postHandlingAction == PostHandlingAction.NotifyRethrow;
        }
    }

    public class ExceptionPolicyDefinition
    {
        private readonly Dictionary<Type, ExceptionPolicyEntry> _entries;

        public ExceptionPolicyDefinition(string policyName, IEnumerable<ExceptionPolicyEntry> entries)
        {
            PolicyName = policyName;
            _entries = entries.ToDictionary(e => e.ExceptionType);
        }

        public string PolicyName { get; }

        public bool HandleException(Exception exceptionToHandle, IDictionary<string, object> context)
        {
            for (var type = exceptionToHandle.GetType(); type != null; type = type.BaseType)
                if (_entries.TryGetValue(type, out var entry))
                    return entry.Handle(exceptionToHandle, context);
            return true;
        }
    }

    public class ExceptionManager
    {
        private readonly Dictionary<string, ExceptionPolicyDefinition> _policies;

        public ExceptionManager(IEnumerable<ExceptionPolicyDefinition> policies)
        {
            _policies = policies.ToDictionary(p => p.PolicyName);
        }

        public bool HandleException(Exception exceptionToHandle, string policyName, IDictionary<string, object> context)
        {
            if (!_policies.TryGetValue(policyName, out var policy))
                throw new ExceptionHandlingException($"The policy with name '{policyName}' cannot be found.");
            return policy.HandleException(exceptionToHandle, context);
        }
    }

    public static class ExceptionPolicy
    {
        private static ExceptionManager _exceptionManager;

        public static void SetExceptionManager(ExceptionManager exceptionManager, bool replaceExisting = false)
        {
            if (_exceptionManager != null && !replaceExisting)
                throw new InvalidOperationException("The exception manager is already set.");
            _exceptionManager = exceptionManager;
        }

        public static bool HandleException(Exception exceptionToHandle, string policyName, IDictionary<string, object> context)
            => (_exceptionManager ?? throw new InvalidOperationException("The exception manager has not been set."))
                .HandleException(exceptionToHandle, policyName, context);
    }
}

// Stand-in for Svelto.ServiceLayer: requests, answers, the request factory and the failure
// record (ServiceBehaviour) that answers and error screens read.
using System;
using System.Collections.Generic;

namespace Svelto.ServiceLayer
{
    public interface IServiceRequest
    {
        void Execute();
    }

    public interface IServiceRequest<TParameter> : IServiceRequest
    {
        void Inject(TParameter parameter);
    }

    public interface IServiceFailedAnswer
    {
        Action<ServiceBehaviour> failed { get; }
    }

    public interface IServiceAnswer<TResult> : IServiceFailedAnswer
    {
        Action<TResult> succeed { get; }
    }

    public interface IServiceAnswer : IServiceFailedAnswer
    {
        Action succeed { get; }
    }

    public interface IAnswerOnComplete
    {
        IServiceRequest SetAnswer(IServiceAnswer answer);
    }

    public interface IAnswerOnComplete<TResult>
    {
        IServiceRequest SetAnswer(IServiceAnswer<TResult> answer);
    }

    public class ServiceAnswer : IServiceAnswer
    {
        public ServiceAnswer(Action succeed, Action<ServiceBehaviour> failed = null)
        {
            this.succeed = succeed;
            this.failed = failed;
        }

        public Action succeed { get; }
        public Action<ServiceBehaviour> failed { get; }
    }

    public class ServiceAnswer<TResult> : IServiceAnswer<TResult>
    {
        public ServiceAnswer(Action<TResult> succeed, Action<ServiceBehaviour> failed = null)
        {
            this.succeed = succeed;
            this.failed = failed;
        }

        public Action<TResult> succeed { get; }
        public Action<ServiceBehaviour> failed { get; }
    }

    public interface IServiceRequestFactory
    {
        TRequest Create<TRequest>() where TRequest : class;
        TRequest Create<TRequest, TParameter>(TParameter parameter) where TRequest : class;
    }

    /// <summary>Creates the request class registered for each request interface.</summary>
    public abstract class ServiceRequestFactory : IServiceRequestFactory
    {
        readonly Dictionary<Type, Func<object>> relations = new Dictionary<Type, Func<object>>();

        protected void AddRelation<TRequest, TImplementation>() where TImplementation : TRequest, new() =>
            relations[typeof(TRequest)] = () => new TImplementation();

        protected void AddRelation<TRequest, TImplementation, TParameter>()
            where TImplementation : TRequest, IServiceRequest<TParameter>, new() =>
            relations[typeof(TRequest)] = () => new TImplementation();

        public TRequest Create<TRequest>() where TRequest : class
        {
            if (!relations.TryGetValue(typeof(TRequest), out Func<object> create))
                throw new ArgumentException("ServiceRequestFactory: no request registered for " + typeof(TRequest).Name);
            return (TRequest)create();
        }

        public TRequest Create<TRequest, TParameter>(TParameter parameter) where TRequest : class
        {
            TRequest request = Create<TRequest>();
            ((IServiceRequest<TParameter>)request).Inject(parameter);
            return request;
        }
    }

    /// <summary>
    /// What a failed request reports: the request's error code, the reason, the exception, and
    /// what the error dialog offers (retry, or an alternative such as quit or cancel).
    /// </summary>
    public class ServiceBehaviour
    {
        readonly Enum errorCode;
        readonly int autoAttempts;
        int attempts;

        public ServiceBehaviour(Enum errorCode) : this(errorCode, 0) { }

        public ServiceBehaviour(Enum errorCode, int autoAttempts)
        {
            this.errorCode = errorCode;
            this.autoAttempts = autoAttempts;
        }

        public Enum reasonID { get; set; }
        public string serverReason { get; set; }
        public Exception exceptionThrown { get; set; }
        public Action Retry { get; set; }
        public Action Alternative { get; private set; }
        public string alternativeText { get; private set; }
        public string mainText => Retry != null ? "Retry" : "OK";

        public string errorTitle => errorCode != null ? errorCode.ToString() : string.Empty;

        public string errorBody => serverReason ?? (reasonID != null ? reasonID.ToString() : string.Empty);

        public void SetAlternativeBehaviourAsQuit(Action quit, string text) => SetAlternative(quit, text);

        public void SetAlternativeBehaviourAsCancel(Action cancel, string text) => SetAlternative(cancel, text);

        void SetAlternative(Action action, string text)
        {
            Alternative = action;
            alternativeText = text;
        }

        public void Reset()
        {
            attempts = 0;
            reasonID = null;
            serverReason = null;
            exceptionThrown = null;
        }

        /// <summary>Retries by itself while automatic attempts are left, else tells the answer.</summary>
        public void Failed(Exception exception, IServiceFailedAnswer answer, bool serverError)
        {
            exceptionThrown = exception;
            if (attempts++ < autoAttempts && Retry != null)
            {
                Retry();
                return;
            }
            answer?.failed?.Invoke(this);
        }
    }

    public static class ServiceTryCatch
    {
        /// <summary>Runs the step; on success runs onSuccess, on an exception hands it to onFailure.</summary>
        public static void TryCatch(object request, Action step, Action onSuccess, Action<Exception> onFailure)
        {
            try
            {
                step();
            }
            catch (Exception e)
            {
                onFailure(e);
                return;
            }
            onSuccess();
        }
    }
}

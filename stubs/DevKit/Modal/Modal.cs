// Stand-in for Blazored.Modal, which no registry serves: a service that opens a component as a dialog
// and hands back a reference whose Result completes when the dialog closes.
using Microsoft.AspNetCore.Components;
using Blazored.Modal.Services;

namespace Blazored.Modal
{
    public class ModalParameters : Dictionary<string, object>
    {
        public new void Add(string parameterName, object value) => this[parameterName] = value;
    }

    public class ModalOptions
    {
        public string Class { get; set; }
    }

    public class ModalResult
    {
        public bool Cancelled { get; private init; }

        public static ModalResult Ok() => new();

        public static ModalResult Cancel() => new() { Cancelled = true };
    }

    /// <summary>Cascaded to the component inside a dialog, so that it can close the dialog.</summary>
    public class BlazoredModalInstance(ModalReference reference, Action<ModalReference> remove)
    {
        public Task CloseAsync() => Close(ModalResult.Ok());

        public Task CancelAsync() => Close(ModalResult.Cancel());

        private Task Close(ModalResult result)
        {
            remove(reference);
            reference.Complete(result);
            return Task.CompletedTask;
        }
    }
}

namespace Blazored.Modal.Services
{
    public interface IModalReference
    {
        Task<ModalResult> Result { get; }
    }

    public interface IModalService
    {
        IModalReference Show<T>(string title, ModalParameters parameters, ModalOptions options) where T : IComponent;

        IModalReference Show<T>(string title, ModalOptions options) where T : IComponent;
    }

    public class ModalReference(string title, Type componentType, ModalParameters parameters, ModalOptions options) : IModalReference
    {
        private readonly TaskCompletionSource<ModalResult> _result = new();

        public string Title { get; } = title;
        public Type ComponentType { get; } = componentType;
        public ModalParameters Parameters { get; } = parameters;
        public ModalOptions Options { get; } = options;
        public Task<ModalResult> Result => _result.Task;

        internal void Complete(ModalResult result) => _result.TrySetResult(result);
    }

    /// <summary>Hands each dialog to the container that the page shell renders.</summary>
    public class ModalService : IModalService
    {
        public event Action<ModalReference> OnShow;

        public IModalReference Show<T>(string title, ModalParameters parameters, ModalOptions options) where T : IComponent
        {
            var reference = new ModalReference(title, typeof(T), parameters ?? new(), options ?? new());
            OnShow?.Invoke(reference);
            return reference;
        }

        public IModalReference Show<T>(string title, ModalOptions options) where T : IComponent => Show<T>(title, null, options);
    }
}

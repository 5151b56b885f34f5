// Stand-in for the framework's SeldeLia.DevKit.Core package: the result type every service returns.
namespace SeldeLia.DevKit.Core.Helpers;

public class Result
{
    protected Result(bool isSuccess, IEnumerable<string> errors)
    {
        IsSuccess = isSuccess;
        Errors = errors.ToList();
    }

    public bool IsSuccess { get; }

    public IReadOnlyList<string> Errors { get; }

    public static Result<T> Success<T>(T value) => new(true, value, []);

    public static Result<T> Failure<T>(IEnumerable<string> errors) => new(false, default, errors);

    public static Result<T> Failure<T>(params string[] errors) => new(false, default, errors);
}

public class Result<T> : Result
{
    internal Result(bool isSuccess, T value, IEnumerable<string> errors) : base(isSuccess, errors)
    {
        Value = value;
    }

    public T Value { get; }
}

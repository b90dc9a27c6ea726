// Added: the first commit uses these interfaces (every validator of this folder implements one) but
// does not hold them; written from their implementers, which share no member.
namespace Miberia.Snow.ScopeValidator.Validators;

/// <summary>A check of the scope validation over the input folder.</summary>
public interface IValidator
{
}

/// <summary>A scope check over single files or folders of the input.</summary>
public interface IFileValidator : IValidator
{
}

// Replaces Zenletia.Common.Tools.ExceptionHandler of the maker's framework (not in the first commit): the
// callback the repository, the storages and the tasks give an exception to. It returns true when the
// exception is handled (the operation then goes on, giving no result), false to let it propagate
// (057, 164, 216: `catch (Exception ex) when (exceptionHandler(this, ex.SetData(...)))`).
namespace Zenletia.Common.Tools;

/// <summary>Handles <paramref name="exception"/> raised while <paramref name="sender"/> worked; true: handled.</summary>
public delegate bool ExceptionHandler(object sender, Exception exception);

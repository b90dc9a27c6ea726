/*
 * Abstract base for this language's custom comments. Its static constructor reads
 * PyLanguageServices.InitToken, so that class is initialized before any PyComment subclass is
 * used.
 */
namespace Miberia.Python.AST
{
  using System.ComponentModel.Composition;
  using System.Diagnostics.CodeAnalysis;

  using Zenletia.Common;
  using Zenletia.Common.Serialization;
  using Zenletia.Common.Tools;
  using Zenletia.Common.Visitor;
  using Zenletia.Common.AST;
  
  public abstract class PyComment : CustomComment, IPyComment, IPy
  {
    protected PyComment()
    {
    }

    internal PyComment(string spaces, ref LocationInfo loc)
      : base(spaces, ref loc)
    {
    }

    static readonly Nil InitToken;

    static PyComment()
    {
      InitToken = PyLanguageServices.InitToken;
    }
  }
}

/*
 * Serves as the abstract base for the items held in the SpecItem sequence of
 * OraCreateTypeElementSpec. It forwards each constructor shape to SqlCompound and answers Services
 * with OraLanguageServices.Instance, so every item kind shares one language service.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;
namespace Miberia.Ora.Sql.Ast {
  public abstract class OraCreateTypeElementSpecItem: SqlCompound, IAst, IVisitable<IAst>, ILocatable {
    public new const string NodeName = "CreateTypeElementSpecItem";

    /// <summary>
    /// Each constructor reads this copy of OraLanguageServices.InitToken, so this type's static
    /// initializer has run before any item exists.
    /// </summary>
    static readonly Nil InitToken = OraLanguageServices.InitToken;

    [ExcludeFromCodeCoverage]
    protected OraCreateTypeElementSpecItem(int filler_): base(0){
      _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected OraCreateTypeElementSpecItem(ref LocationInfo locationInfo, bool isError): base(
    ref locationInfo, isError){
      _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected OraCreateTypeElementSpecItem(Sequence<PlainAtom> text): base(text){
      _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected OraCreateTypeElementSpecItem(ref LocationInfo locationInfo): base(ref locationInfo, true){
      _ = InitToken;
    }
    [ExcludeFromCodeCoverage]
    protected OraCreateTypeElementSpecItem(PlainAtom node): base(node){
      _ = InitToken;
    }

    [ExcludeFromCodeCoverage]
    public override LanguageServices Services {
      get { return OraLanguageServices.Instance; }
    }
  }
}

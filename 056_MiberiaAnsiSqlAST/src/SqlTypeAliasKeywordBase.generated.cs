namespace Miberia.AnsiSql.AST {
    using System;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;
    
    public abstract class SqlTypeAliasKeywordBase : SqlKeyword, IUnfixedAtom {
        protected SqlTypeAliasKeywordBase() { }
        protected SqlTypeAliasKeywordBase(Keyword kind, ref EmitMetadata md) : base(kind, ref md) { }
        protected SqlTypeAliasKeywordBase(string text, Keyword kind, ref AtomMetadata md) : base(text, kind, ref md) { }
        /// <summary>
        /// The type name is the keyword's text in upper case using the invariant culture, so the same
        /// text gives the same name in every culture.
        /// </summary>
        public virtual string GetTypeName() { return base.Text.ToUpperInvariant(); }
    }
    
}

/*
 * Defines symbol-table entries for SQL columns, local variables and parameters. Each type has a
 * serializer delegate exported through MEF that writes its fields in a fixed order and reads them
 * back into an instance made with a private parameterless constructor. The lazy column symbol
 * stores only a textual reference to another column. Its type, constraint set, target name and
 * collation are looked up in its parent scope on each access, following chains of lazy columns
 * until the lookup yields something that is not a lazy column. An optional root scope, set through
 * SetRoot, is carried into those lookups as a resolution context.
 */
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Snowflake.SnowConvert.Testbed.Contracts;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.SymbolTable
{
    internal partial class LazyColumnNameSymbol : ColumnSymbol, ILazyColumnNameSymbol
    {
        /// <summary>
        /// Passes no type, no constraint set and an empty target to the base, because these values
        /// come from the referenced column; the base values serve only as fallbacks when that
        /// column cannot be found.
        /// </summary>
        internal LazyColumnNameSymbol(
            ISymbolKey key,
            string name,
            string columnReference,
            IScope parent,
            SqlSymbolKeyFactory keyFactory) : base(key, name, type: null, columnConstraintTypes: null, columnTarget: string.Empty,
                                   parent: parent)
        {
            ColumnReference = columnReference;
            KeyFactory = keyFactory;
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class LazyColumnNameSymbolSerializer : SerializerDelegate<LazyColumnNameSymbol>
        {
            public override long Key => 636955964036951949L;

            protected override LazyColumnNameSymbol CreateObject(SerializerContext ctx) =>
                new LazyColumnNameSymbol();

            protected override void Deserialize(LazyColumnNameSymbol node, SerializerContext ctx)
            {
                base.Deserialize(node, ctx);

                // Reads fields in exactly the order Serialize writes them; changing one side
                // without the other misaligns every later value.
                node.Key = ctx.Read<ISymbolKey>();
                node.Name = ctx.Read<string>();
                node.ColumnReference = ctx.Read<string>();
                node.Parent = ctx.Read<IScope>();
                node.KeyFactory = ctx.Read<SqlSymbolKeyFactory>();
            }

            protected override void Serialize(LazyColumnNameSymbol node, SerializerContext ctx)
            {
                // The write order here must match the read order in Deserialize.
                ctx.Write(node.Key);
                ctx.Write(node.Name);
                ctx.Write(node.ColumnReference);
                ctx.Write(node.Parent);
                ctx.Write(node.KeyFactory);
            }
        }

        /// <summary>
        /// Lets the serializer's CreateObject build an empty instance, which Deserialize then fills
        /// in.
        /// </summary>
        private LazyColumnNameSymbol()
        {
        }

        /// <summary>
        /// A new recursion context starting at this symbol is created on every read, so the type is
        /// resolved afresh each time rather than cached.
        /// </summary>
        public override SqlSymbolType Type => GetTypeSafe(new LazySymbolSolverRecursionContext(this));

        /// <summary>
        /// Uses the referenced column's constraint set when that column resolves; otherwise it uses
        /// the base value, which the public constructor leaves null.
        /// </summary>
        public override ImmutableHashSet<string> ColumnConstraintTypes => GetRootedReferencedSymbol()?.ColumnConstraintTypes ?? base.ColumnConstraintTypes;

        public override string ColumnTargetName => GetRootedReferencedSymbol()?.ColumnTargetName ?? base.ColumnTargetName;

        public override string CollationName => GetRootedReferencedSymbol()?.CollationName ?? base.CollationName;

        public virtual SqlSymbolType GetTypeSafe(LazySymbolSolverRecursionContext recursionContext)
        {
            // ??= keeps a root scope the caller already placed in the context, so a chain resolves
            // against that first root; this symbol's own root is used only when none is set yet.
            recursionContext.RootScope ??= root;
            var context = CreateResolutionContext(recursionContext.RootScope);
            // The lambda looks the key up in the parent scope with the resolution context; the
            // result is cast, so anything that is not a SqlSymbolType comes back as null.
            return recursionContext.GetSymbolTypeSafe(
                                                       x => Parent.GetSymbol(x, context),
                                                       KeyFactory.CreateKey(ColumnReference)) as SqlSymbolType;
        }

        /// <summary>
        /// A null argument is ignored, so once a root is set it cannot be cleared through this
        /// method.
        /// </summary>
        public void SetRoot(IScope root)
        {
            if (root != null)
            {
                this.root = root;
            }
        }

        public IColumnSymbol GetReferencedColumn()
        {
            return GetRootedReferencedSymbol();
        }

        private ColumnSymbol GetRootedReferencedSymbol()
        {
            return GetReferencedSymbolSafe(CreateResolutionContext(root));
        }

        /// <summary>
        /// Without a root there is no resolution context, and lookups receive null for it.
        /// </summary>
        private static Miberia.Common.SymbolTable.SymbolResolutionContext CreateResolutionContext(IScope root)
        {
            return root == null
                ? null
                : new Miberia.Common.SymbolTable.SymbolResolutionContext { RootScope = root };
        }

        private ColumnSymbol ReferencedSymbol =>
            Parent.GetSymbol(KeyFactory.CreateKey(ColumnReference)) as ColumnSymbol;
        /// <summary>
        /// Follows the reference repeatedly: each lazy symbol's ColumnReference is looked up in
        /// that symbol's parent scope, and the loop ends once the lookup returns something that is
        /// not a lazy column, including null. For example, if A refers to B, B is lazy and refers
        /// to C, and C is a plain column, the loop visits A, then B, and returns C. One recursion
        /// context is shared across all steps.
        /// </summary>
        private ColumnSymbol GetReferencedSymbolSafe(Miberia.Common.SymbolTable.SymbolResolutionContext context = null)
        {
            ISymbol symbol = this;
            var currentContext = new LazySymbolSolverRecursionContext(this);
            while (symbol is LazyColumnNameSymbol lazySymbol)
            {
                symbol = currentContext.GetSymbolSafe(
                                                       x => lazySymbol.Parent.GetSymbol(x, context),
                                                       KeyFactory.CreateKey(lazySymbol.ColumnReference));

            }
            // Any final result that is not a ColumnSymbol gives null.
            return symbol as ColumnSymbol;
        }
    }

    public partial class LocalVariableSymbol : ILocalVariableSymbol
    {
        /// <summary>
        /// AtScriptLevel and DefaultValue are optional; without them the variable is not at script
        /// level and has no default.
        /// </summary>
        public LocalVariableSymbol(ISymbolKey key, string variableName, SqlSymbolType type, bool atScriptLevel = false,
            SqlExpr defaultValue = null)
        {
            Key = key;
            Name = variableName;
            Type = type;
            AtScriptLevel = atScriptLevel;
            DefaultValue = defaultValue;
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class LocalVariableSymbolSerializer : SerializerDelegate<LocalVariableSymbol>
        {
            public override long Key => 7560714140258375L;

            protected override LocalVariableSymbol CreateObject(SerializerContext ctx) =>
                new LocalVariableSymbol();

            protected override void Deserialize(LocalVariableSymbol node, SerializerContext ctx)
            {
                base.Deserialize(node, ctx);

                // Reads fields in the same order Serialize writes them.
                node.Key = ctx.Read<ISymbolKey>();
                node.Name = ctx.Read<string>();
                node.Type = ctx.Read<SqlSymbolType>();
                node.AtScriptLevel = ctx.Read<bool>();
                node.DefaultValue = ctx.Read<SqlExpr>();
            }

            protected override void Serialize(LocalVariableSymbol node, SerializerContext ctx)
            {
                ctx.Write(node.Key);
                ctx.Write(node.Name);
                ctx.Write(node.Type);
                ctx.Write(node.AtScriptLevel);
                ctx.Write(node.DefaultValue);
            }

            private static T Create<T>() => default;
        }

        /// <summary>
        /// Lets the serializer's CreateObject build an empty instance, which Deserialize then fills
        /// in.
        /// </summary>
        private LocalVariableSymbol()
        {
        }

        /// <summary>
        /// A fixed label for this symbol kind, independent of the variable's name or type.
        /// </summary>
        public string SymbolTypeName => "LOCAL VARIABLE";
    }

    public partial class ParameterSymbol : IParameterSymbol
    {
        /// <summary>
        /// DefaultValue stays null unless one is given.
        /// </summary>
        public ParameterSymbol(ISymbolKey key, string parameterName, SqlSymbolType type,
            ParameterModeKind parameterMode, SqlExpr defaultValue = null)
        {
            Key = key;
            Name = parameterName;
            Type = type;
            Mode = parameterMode;
            DefaultValue = defaultValue;
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class ParameterSymbolSerializer : SerializerDelegate<ParameterSymbol>
        {
            public override long Key => 756955964140254865L;

            protected override ParameterSymbol CreateObject(SerializerContext ctx) =>
                new ParameterSymbol();

            protected override void Deserialize(ParameterSymbol node, SerializerContext ctx)
            {
                base.Deserialize(node, ctx);

                // Reads fields in the same order Serialize writes them.
                node.Key = ctx.Read<ISymbolKey>();
                node.Name = ctx.Read<string>();
                node.Type = ctx.Read<SqlSymbolType>();
                node.Mode = ctx.Read<ParameterModeKind>();
                node.DefaultValue = ctx.Read<SqlExpr>();
            }

            protected override void Serialize(ParameterSymbol node, SerializerContext ctx)
            {
                ctx.Write(node.Key);
                ctx.Write(node.Name);
                ctx.Write(node.Type);
                // The mode is written as its integer value.
                ctx.Write((int)node.Mode);
                ctx.Write(node.DefaultValue);
            }

            private static T Create<T>() => default;
        }

        /// <summary>
        /// Lets the serializer's CreateObject build an empty instance, which Deserialize then fills
        /// in.
        /// </summary>
        private ParameterSymbol()
        {
        }

        /// <summary>
        /// A fixed label for this symbol kind, independent of the parameter's name, type or mode.
        /// </summary>
        public string SymbolTypeName => "PARAMETER";
    }
}

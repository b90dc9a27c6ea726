/*
 * Defines an immutable syntax-tree node for an open-string table factor. It holds an opening
 * keyword, a parenthesised file-value keyword and string expression, WITH, an optional TABLE
 * keyword and name, a parenthesised comma-separated column list, an optional scanning option, a
 * correlation name and the inherited table-factor options. The internal constructors reject null
 * required members before the protected constructors store them. GetSlot, the Serializer and
 * Replace all walk the same fourteen children in the same order. Copy and the nested Builder
 * create changed nodes through SyEmit instead of mutating this one, and Copy records each copy
 * with TrackCopy.
 */
namespace Miberia.Sybase.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;
    
    using Miberia.Sybase.Sql.Ast;

#nullable disable
#pragma warning disable CS8632
#pragma warning disable CS8605
#pragma warning disable CS0169
#pragma warning disable CS0482
#pragma warning disable CS0108
#line 2 "CodeFragment"
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Sybase.Sql.Ast;
#line hidden
#line default
        /// <summary>
    /// node represention for Open String Table Factor.
    /// </summary>
    public partial class SyOpenStringTableFactor : SqlTableFactor, Miberia.Transact.Sql.Ast.ITSqlAst
    {
        #line default
        /// <exclude />
        public const string NodeName = "OpenStringTableFactor";
        #line hidden
        #line default
        #line 51 "CodeFragment"
        /// <summary>
        /// Slot 0 and the first argument of every full constructor. Like every member that is not
        /// wrapped in Option, it must be non-null when the node is built through the internal
        /// constructors.
        /// </summary>
        [Zenletia.Common.AST.Compound.FirstAttribute]
        public readonly SyKeyword OpenString; 
        #line default
        #line 54 "CodeFragment"
        /// <summary>
        /// Opening parenthesis before the file-value keyword and string expression. Copy and the
        /// Builder never change it; they always reuse the origin's token.
        /// </summary>
        public readonly SqlPunctuator Lpar; 
        #line default
        #line 57 "CodeFragment"
        /// <summary>
        /// Slot 2. It can be replaced through Copy or Builder.FileValue, unlike the punctuation
        /// around it.
        /// </summary>
        public readonly SyFileValueKeyword FileValue; 
        #line default
        #line 61 "CodeFragment"
        /// <summary>
        /// Expression that supplies the string content, at slot 3. It is required, and both Copy
        /// and the Builder refuse to clear it.
        /// </summary>
        public readonly SqlExpr StringExpression; 
        #line default
        #line 64 "CodeFragment"
        public readonly SqlPunctuator Rpar; 
        #line default
        #line 67 "CodeFragment"
        /// <summary>
        /// Required WITH keyword at slot 5. Copy always carries it over unchanged from the current
        /// node.
        /// </summary>
        public readonly SqlKeyword With; 
        #line default
        #line 72 "CodeFragment"
        /// <summary>
        /// Optional TABLE keyword. In Copy and the Builder it is driven by a bool?: true inserts
        /// Keyword.Table, false empties it, and null keeps the current value.
        /// </summary>
        public readonly Option<SqlKeyword> Table; 
        #line default
        #line 77 "CodeFragment"
        /// <summary>
        /// Optional table name at slot 7. It is an Option, so it can be empty but cannot be null,
        /// and MemberValidation does not check it.
        /// </summary>
        public readonly Option<SqlName> TableName; 
        #line default
        #line 80 "CodeFragment"
        public readonly SqlPunctuator Lpar2; 
        #line default
        #line 83 "CodeFragment"
        /// <summary>
        /// Column definitions separated by commas, at slot 9. The sequence object itself must not
        /// be null, but this code puts no limit on how many columns it holds.
        /// </summary>
        public readonly Sequence<SqlColumnDefinition, SqlComma> Columns; 
        #line default
        #line 86 "CodeFragment"
        public readonly SqlPunctuator Rpar2; 
        #line default
        #line 89 "CodeFragment"
        /// <summary>
        /// Optional trailing scanning option at slot 11. It is empty when absent.
        /// </summary>
        public readonly Option<SyScanningOption> ScanningOption; 
        #line default
        #line 92 "CodeFragment"
        /// <summary>
        /// Required correlation name at slot 12, the last member declared here. The inherited
        /// Options at slot 13 follow it.
        /// </summary>
        public readonly SqlAsCorrelationName AsCorrelationName; 
        #line hidden
        #line default
    }
#pragma warning restore CS0108
#pragma warning restore CS0482
#pragma warning restore CS0169
#pragma warning restore CS8605
#pragma warning restore CS8632
#line default
#line hidden
#nullable enable
}
    namespace Miberia.Sybase.Sql.Ast
    {
#line default
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;
    using System;
    using System.ComponentModel.Composition;

#line hidden
#line default
    public partial class SyOpenStringTableFactor
    {
        /// <summary>
        /// Filled by the static constructor from SyLanguageServices.InitToken and read by every
        /// instance constructor. Creating a node therefore first runs the static constructor, which
        /// reaches SyLanguageServices.
        /// </summary>
        private static readonly Zenletia.Common.Nil InitToken;

        /// <summary>
        /// Created lazily by the Factory property and reused on later accesses.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Fixed key that Serializer.Key reports for this node type.
        /// </summary>
        private const long uniqueKey = 639276723919712605L;

        /// <summary>
        /// Validating constructor: the condition runs MemberValidation before the chained
        /// constructor stores anything. Because MemberValidation either throws or returns true,
        /// openString always reaches the protected constructor unchanged. The trailing 0 selects
        /// the non-validating overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal  SyOpenStringTableFactor(
            global::Miberia.Sybase.Sql.Ast.SyKeyword openString,
            global::Miberia.AnsiSql.AST.SqlPunctuator lpar,
            global::Miberia.Sybase.Sql.Ast.SyFileValueKeyword fileValue,
            global::Miberia.AnsiSql.AST.SqlExpr stringExpression,
            global::Miberia.AnsiSql.AST.SqlPunctuator rpar,
            global::Miberia.AnsiSql.AST.SqlKeyword with,
            global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> table,
            global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName> tableName,
            global::Miberia.AnsiSql.AST.SqlPunctuator lpar2,
            global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlColumnDefinition, global::Miberia.AnsiSql.AST.SqlComma> columns,
            global::Miberia.AnsiSql.AST.SqlPunctuator rpar2,
            global::Zenletia.Common.AST.Option<global::Miberia.Sybase.Sql.Ast.SyScanningOption> scanningOption,
            global::Miberia.AnsiSql.AST.SqlAsCorrelationName asCorrelationName,
            global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlTableFactorOption> options)
        :this(
              MemberValidation(openString, lpar, fileValue, stringExpression, rpar, with, lpar2, columns, rpar2, asCorrelationName, options) ? openString : null,
              lpar,
              fileValue,
              stringExpression,
              rpar,
              with,
              table,
              tableName,
              lpar2,
              columns,
              rpar2,
              scanningOption,
              asCorrelationName,
              options,
              0)
        {
        }
        
        /// <summary>
        /// Checks the eleven non-Option members for null, in declaration order. Table, TableName
        /// and ScanningOption are Option values and have no null state, so they are skipped. The
        /// return value exists only so the call can sit inside a constructor-initializer
        /// expression.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private static bool MemberValidation(
            global::Miberia.Sybase.Sql.Ast.SyKeyword openString,
            global::Miberia.AnsiSql.AST.SqlPunctuator lpar,
            global::Miberia.Sybase.Sql.Ast.SyFileValueKeyword fileValue,
            global::Miberia.AnsiSql.AST.SqlExpr stringExpression,
            global::Miberia.AnsiSql.AST.SqlPunctuator rpar,
            global::Miberia.AnsiSql.AST.SqlKeyword with,
            global::Miberia.AnsiSql.AST.SqlPunctuator lpar2,
            global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlColumnDefinition, global::Miberia.AnsiSql.AST.SqlComma> columns,
            global::Miberia.AnsiSql.AST.SqlPunctuator rpar2,
            global::Miberia.AnsiSql.AST.SqlAsCorrelationName asCorrelationName,
            global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlTableFactorOption> options)
        {
            // The chain stops at the first null it meets. For example, if both lpar and columns
            // are null, nullArgument becomes "Lpar" and only that name is reported.
            string nullArgument =
                  openString == null ? "OpenString" :
                  lpar == null ? "Lpar" :
                  fileValue == null ? "FileValue" :
                  stringExpression == null ? "StringExpression" :
                  rpar == null ? "Rpar" :
                  with == null ? "With" :
                  lpar2 == null ? "Lpar2" :
                  columns == null ? "Columns" :
                  rpar2 == null ? "Rpar2" :
                  asCorrelationName == null ? "AsCorrelationName" :
                  options == null ? "Options" : null;

            if (nullArgument != null)
            {
                // Uses the member's property name, not the parameter name, as ParamName. Callers
                // such as Builder.BuildImpl catch this ArgumentNullException and turn it into a
                // missing-member error.
                throw new ArgumentNullException(nullArgument, "SyOpenStringTableFactor must not contain null members.");
            }
            
            // Reached only when every checked member is non-null.
            return true;
        }

        /// <summary>
        /// Stores members without any null check. The unused trailing int exists only so this
        /// signature differs from the validating internal constructor with the same members.
        /// Serializer.CreateObject calls this constructor directly, so deserialized nodes skip
        /// MemberValidation.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SyOpenStringTableFactor(
            global::Miberia.Sybase.Sql.Ast.SyKeyword openString,
            global::Miberia.AnsiSql.AST.SqlPunctuator lpar,
            global::Miberia.Sybase.Sql.Ast.SyFileValueKeyword fileValue,
            global::Miberia.AnsiSql.AST.SqlExpr stringExpression,
            global::Miberia.AnsiSql.AST.SqlPunctuator rpar,
            global::Miberia.AnsiSql.AST.SqlKeyword with,
            global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> table,
            global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName> tableName,
            global::Miberia.AnsiSql.AST.SqlPunctuator lpar2,
            global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlColumnDefinition, global::Miberia.AnsiSql.AST.SqlComma> columns,
            global::Miberia.AnsiSql.AST.SqlPunctuator rpar2,
            global::Zenletia.Common.AST.Option<global::Miberia.Sybase.Sql.Ast.SyScanningOption> scanningOption,
            global::Miberia.AnsiSql.AST.SqlAsCorrelationName asCorrelationName,
            global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlTableFactorOption> options,
            int _filler)
        :base(options, 0)
        {
            // Reads the static token so that construction depends on the static constructor.
            _ = InitToken;
        
            // Assignment order does not matter here, because GetSlot and the Serializer fix the
            // child order independently of these statements.
            this.OpenString = openString;
            this.Lpar = lpar;
            this.FileValue = fileValue;
            this.StringExpression = stringExpression;
            this.Rpar = rpar;
            this.With = with;
            this.Table = table;
            this.TableName = tableName;
            this.Lpar2 = lpar2;
            this.Columns = columns;
            this.Rpar2 = rpar2;
            this.ScanningOption = scanningOption;
            this.AsCorrelationName = asCorrelationName;
        }

        /// <summary>
        /// Same validation as the other internal constructor, but it also forwards a source
        /// location to the base class. The ref parameter is passed straight on to the protected
        /// overload.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        internal  SyOpenStringTableFactor(
            global::Miberia.Sybase.Sql.Ast.SyKeyword openString,
            global::Miberia.AnsiSql.AST.SqlPunctuator lpar,
            global::Miberia.Sybase.Sql.Ast.SyFileValueKeyword fileValue,
            global::Miberia.AnsiSql.AST.SqlExpr stringExpression,
            global::Miberia.AnsiSql.AST.SqlPunctuator rpar,
            global::Miberia.AnsiSql.AST.SqlKeyword with,
            global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> table,
            global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName> tableName,
            global::Miberia.AnsiSql.AST.SqlPunctuator lpar2,
            global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlColumnDefinition, global::Miberia.AnsiSql.AST.SqlComma> columns,
            global::Miberia.AnsiSql.AST.SqlPunctuator rpar2,
            global::Zenletia.Common.AST.Option<global::Miberia.Sybase.Sql.Ast.SyScanningOption> scanningOption,
            global::Miberia.AnsiSql.AST.SqlAsCorrelationName asCorrelationName,
            global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlTableFactorOption> options,
            ref LocationInfo locationInfo)
        : this(
              ref locationInfo,
              MemberValidation(openString, lpar, fileValue, stringExpression, rpar, with, lpar2, columns, rpar2, asCorrelationName, options) ? openString : null,
              lpar,
              fileValue,
              stringExpression,
              rpar,
              with,
              table,
              tableName,
              lpar2,
              columns,
              rpar2,
              scanningOption,
              asCorrelationName,
              options)
        {
        }
        
        /// <summary>
        /// Location-carrying counterpart of the non-validating constructor. Its location parameter
        /// comes first, so its signature differs from the validating one without needing a filler
        /// argument.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SyOpenStringTableFactor
        (
            ref LocationInfo locationInfo,
            global::Miberia.Sybase.Sql.Ast.SyKeyword openString,
            global::Miberia.AnsiSql.AST.SqlPunctuator lpar,
            global::Miberia.Sybase.Sql.Ast.SyFileValueKeyword fileValue,
            global::Miberia.AnsiSql.AST.SqlExpr stringExpression,
            global::Miberia.AnsiSql.AST.SqlPunctuator rpar,
            global::Miberia.AnsiSql.AST.SqlKeyword with,
            global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword> table,
            global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName> tableName,
            global::Miberia.AnsiSql.AST.SqlPunctuator lpar2,
            global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlColumnDefinition, global::Miberia.AnsiSql.AST.SqlComma> columns,
            global::Miberia.AnsiSql.AST.SqlPunctuator rpar2,
            global::Zenletia.Common.AST.Option<global::Miberia.Sybase.Sql.Ast.SyScanningOption> scanningOption,
            global::Miberia.AnsiSql.AST.SqlAsCorrelationName asCorrelationName,
            global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlTableFactorOption> options)
        :base(ref locationInfo, options)
        {
            _ = InitToken;
            
            this.OpenString = openString;
            this.Lpar = lpar;
            this.FileValue = fileValue;
            this.StringExpression = stringExpression;
            this.Rpar = rpar;
            this.With = with;
            this.Table = table;
            this.TableName = tableName;
            this.Lpar2 = lpar2;
            this.Columns = columns;
            this.Rpar2 = rpar2;
            this.ScanningOption = scanningOption;
            this.AsCorrelationName = asCorrelationName;
        }

        /// <summary>
        /// Builds a node that carries only a location and the given error flag. All member fields
        /// keep their default null or empty values.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SyOpenStringTableFactor(ref LocationInfo locationInfo, bool isError)
        :base(ref locationInfo, isError)
        {
            _ = InitToken;
            
        }

        /// <summary>
        /// Builds an error node from raw text atoms; NodeFactory uses it when parsing fails.
        /// Members are left at their defaults, so code reading them must allow null.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SyOpenStringTableFactor(Sequence<PlainAtom> text)
        : base(text)
        {
            _ = InitToken;
            
        }
        
        /// <summary>
        /// Error node made from a location alone. It passes isError true to the base class, and
        /// NodeFactory uses it for errors that have only a position.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected internal SyOpenStringTableFactor(ref LocationInfo locationInfo)
        : base(ref locationInfo, true)
        {
            _ = InitToken;
            
        }

        /// <summary>
        /// Wraps a single plain atom through the base constructor, leaving every member at its
        /// default.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected SyOpenStringTableFactor(PlainAtom node)
        : base(node)
        {
            _ = InitToken;
            
        }
        
        /// <summary>
        /// Type id shared with Builder.TypeId, so the node and its builder report the same
        /// SyConstants value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return SyConstants.OpenStringTableFactor;
            }
        }

        /// <summary>
        /// Maps a child index to a member in source order: 0 to 5 are the leading tokens, 6 to 12
        /// the rest, and 13 the inherited Options. Required members fill the slot directly, while
        /// Option and Sequence members fill it through their own Fill, which can handle an empty
        /// value.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(this.OpenString);
                case 1: return slot.Fill(this.Lpar);
                case 2: return slot.Fill(this.FileValue);
                case 3: return slot.Fill(this.StringExpression);
                case 4: return slot.Fill(this.Rpar);
                case 5: return slot.Fill(this.With);
                // An empty Table still reaches this case; Option.Fill decides what an absent
                // keyword puts into the slot.
                case 6: return this.Table.Fill(ref slot);
                case 7: return this.TableName.Fill(ref slot);
                case 8: return slot.Fill(this.Lpar2);
                case 9: return this.Columns.Fill(ref slot);
                case 10: return slot.Fill(this.Rpar2);
                case 11: return this.ScanningOption.Fill(ref slot);
                case 12: return slot.Fill(this.AsCorrelationName);
                // Options comes from the SqlTableFactor base and is the last slot.
                case 13: return this.Options.Fill(ref slot);
                // Any index outside 0 to 13, such as 14 or -1, throws. The bound must stay in step
                // with SlotCount.
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                // Equals the number of cases in GetSlot, 0 through 13. Adding a member means
                // updating both.
                return 14;
            }
        }
        
        /// <summary>
        /// Creates the NodeFactory on first access and returns the same instance afterwards.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public static Factory<SyOpenStringTableFactor, Builder> Factory { get { return factory ?? (factory = new NodeFactory()); } }
        
        /// <summary>
        /// Connects the generic factory to this node's error-node constructors and to its Builder.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SyOpenStringTableFactor, Builder>
        {
            /// <summary>
            /// Produces a location-only error node through the constructor that sets isError to
            /// true.
            /// </summary>
            protected override SyOpenStringTableFactor CreateErrorNode(ref LocationInfo location)
            {
                return new SyOpenStringTableFactor(ref location);
            }
            
            protected override SyOpenStringTableFactor CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SyOpenStringTableFactor(text);
            }

            /// <inheritdoc />
            public override Builder CreateBuilder(SyOpenStringTableFactor node)
            {
                // Starts a builder preloaded with the given node's editable members.
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, which makes it available to a
        /// composition container.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SyOpenStringTableFactor>
        {
            /// <summary>
            /// Returns the uniqueKey constant.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// Writes the children in the same order as GetSlot. Required members go through
            /// ctx.Write, while Option and Sequence members serialize themselves.
            /// </summary>
            protected override void WriteChildren(SyOpenStringTableFactor node, SerializerContext ctx)
            {
                ctx.Write<global::Miberia.Sybase.Sql.Ast.SyKeyword>(node.OpenString);
                ctx.Write<global::Miberia.AnsiSql.AST.SqlPunctuator>(node.Lpar);
                ctx.Write<global::Miberia.Sybase.Sql.Ast.SyFileValueKeyword>(node.FileValue);
                ctx.Write<global::Miberia.AnsiSql.AST.SqlExpr>(node.StringExpression);
                ctx.Write<global::Miberia.AnsiSql.AST.SqlPunctuator>(node.Rpar);
                ctx.Write<global::Miberia.AnsiSql.AST.SqlKeyword>(node.With);
                // Option members write themselves, so an empty Table is recorded as well and the
                // read side stays aligned.
                node.Table.Serialize(ctx);
                node.TableName.Serialize(ctx);
                ctx.Write<global::Miberia.AnsiSql.AST.SqlPunctuator>(node.Lpar2);
                node.Columns.Serialize(ctx);
                ctx.Write<global::Miberia.AnsiSql.AST.SqlPunctuator>(node.Rpar2);
                node.ScanningOption.Serialize(ctx);
                ctx.Write<global::Miberia.AnsiSql.AST.SqlAsCorrelationName>(node.AsCorrelationName);
                // The inherited options are written last, matching the last argument CreateObject
                // reads.
                node.Options.Serialize(ctx);
            }

            /// <summary>
            /// Reads the values back in exactly the order WriteChildren wrote them. Any reordering
            /// on one side without the other would cast the wrong value, for example reading a
            /// punctuator where the keyword was expected.
            /// </summary>
            protected override SyOpenStringTableFactor CreateObject(SerializerContext ctx)
            {
                // The trailing 0 selects the protected constructor that does not validate, so
                // values read back are stored without null checks.
                return new SyOpenStringTableFactor(
                    (global::Miberia.Sybase.Sql.Ast.SyKeyword)ctx.Read(),
                    (global::Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),
                    (global::Miberia.Sybase.Sql.Ast.SyFileValueKeyword)ctx.Read(),
                    (global::Miberia.AnsiSql.AST.SqlExpr)ctx.Read(),
                    (global::Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),
                    (global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(),
                    global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx),
                    global::Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName>.Read(ctx),
                    (global::Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),
                    global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlColumnDefinition, global::Miberia.AnsiSql.AST.SqlComma>.Read(ctx),
                    (global::Miberia.AnsiSql.AST.SqlPunctuator)ctx.Read(),
                    global::Zenletia.Common.AST.Option<global::Miberia.Sybase.Sql.Ast.SyScanningOption>.Read(ctx),
                    (global::Miberia.AnsiSql.AST.SqlAsCorrelationName)ctx.Read(),
                    global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlTableFactorOption>.Read(ctx),
0);
            }
        }
        
        /// <summary>
        /// Base-class copy hook. It forwards to Copy with only options and the tracker source, so a
        /// copy made at the SqlTableFactor level keeps this concrete type and all its other
        /// members.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Miberia.AnsiSql.AST.SqlTableFactor CopyTableFactor(Zenletia.Common.AST.Sequence<Miberia.AnsiSql.AST.ISqlTableFactorOption> options, ICopyTrackerTokenSource trackerTokenSource)
        {
            var newOptions = options;
            var newTrackerTokenSource = trackerTokenSource;
            // Every other Copy parameter stays at its default, which means keep the current value.
            return this.Copy(options: newOptions, trackerTokenSource: newTrackerTokenSource);
        }

        /// <summary>
        /// Returns a new node in which each argument left at its default keeps this node's member.
        /// The keyword and punctuation tokens cannot be passed and are always reused. For table,
        /// null keeps the current value, true inserts Keyword.Table and false empties it. So
        /// Copy(table: false) gives the same factor without the TABLE keyword.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public  SyOpenStringTableFactor Copy(
            global::Miberia.Sybase.Sql.Ast.SyFileValueKeyword fileValue = null,
            global::Miberia.AnsiSql.AST.SqlExpr stringExpression = null,
            bool? table = default(bool?),
            Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName>? tableName = default(Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlName>?),
            global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlColumnDefinition, global::Miberia.AnsiSql.AST.SqlComma> columns = null,
            global::Zenletia.Common.AST.Option<global::Miberia.Sybase.Sql.Ast.SyScanningOption>? scanningOption = default(global::Zenletia.Common.AST.Option<global::Miberia.Sybase.Sql.Ast.SyScanningOption>?),
            global::Miberia.AnsiSql.AST.SqlAsCorrelationName asCorrelationName = null,
            global::Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlTableFactorOption> options = null,
            global::Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // Builds through SyEmit.Instance.CreateOpenStringTableFactor instead of a constructor
            // here, so node creation is not done directly by this method.
            SyOpenStringTableFactor newNode =  SyEmit.Instance.CreateOpenStringTableFactor(
                openString: this.OpenString,
                lpar: this.Lpar,
                fileValue: fileValue == null ? this.FileValue : fileValue,
                stringExpression: stringExpression != null ? stringExpression : this.StringExpression,
                rpar: this.Rpar,
                with: this.With,
                table: table.HasValue ? table.Value ? (Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword>)(global::Miberia.AnsiSql.AST.SqlKeyword)AnsiSql.AST.Keyword.Table : (Zenletia.Common.AST.Option<global::Miberia.AnsiSql.AST.SqlKeyword>)Zenletia.Common.AST.Option.Empty : this.Table,
                tableName: tableName.HasValue ? tableName.Value : this.TableName,
                lpar2: this.Lpar2,
                columns: columns != null ? columns : this.Columns,
                rpar2: this.Rpar2,
                scanningOption: scanningOption.HasValue ? scanningOption.Value : this.ScanningOption,
                asCorrelationName: asCorrelationName != null ? asCorrelationName : this.AsCorrelationName,
                options: options != null ? options : this.Options);
            // Registers the new node as a copy of this one using the optional tracker source. It
            // runs after construction because it needs the finished node.
            this.TrackCopy(newNode, trackerTokenSource);
#line hidden
#line default
            // This node is never modified; only the new node is returned.
            return newNode;
        }

        /// <summary>
        /// Rebuilds the node with ctx.Apply run on every member, including the keywords,
        /// punctuators and inherited options. The result is a fresh node made by SyEmit, so
        /// replacements can reach any child slot.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return  SyEmit.Instance.CreateOpenStringTableFactor(
                openString: ctx.Apply<global::Miberia.Sybase.Sql.Ast.SyKeyword>(this.OpenString), 
                lpar: ctx.Apply<global::Miberia.AnsiSql.AST.SqlPunctuator>(this.Lpar), 
                fileValue: ctx.Apply<global::Miberia.Sybase.Sql.Ast.SyFileValueKeyword>(this.FileValue), 
                stringExpression: ctx.Apply<global::Miberia.AnsiSql.AST.SqlExpr>(this.StringExpression), 
                rpar: ctx.Apply<global::Miberia.AnsiSql.AST.SqlPunctuator>(this.Rpar), 
                with: ctx.Apply<global::Miberia.AnsiSql.AST.SqlKeyword>(this.With), 
                table: ctx.Apply<global::Miberia.AnsiSql.AST.SqlKeyword>(this.Table), 
                tableName: ctx.Apply<global::Miberia.AnsiSql.AST.SqlName>(this.TableName), 
                lpar2: ctx.Apply<global::Miberia.AnsiSql.AST.SqlPunctuator>(this.Lpar2), 
                columns: ctx.Apply(this.Columns), 
                rpar2: ctx.Apply<global::Miberia.AnsiSql.AST.SqlPunctuator>(this.Rpar2), 
                scanningOption: ctx.Apply<global::Miberia.Sybase.Sql.Ast.SyScanningOption>(this.ScanningOption), 
                asCorrelationName: ctx.Apply<global::Miberia.AnsiSql.AST.SqlAsCorrelationName>(this.AsCorrelationName), 
                options: ctx.Apply(this.Options));
        }

        /// <summary>
        /// Language services associated to this node.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return SyLanguageServices.Instance; } }

        /// <summary>
        /// Runs once, before the first instance is created or a static member is used.
        /// </summary>
        static SyOpenStringTableFactor()
        {
            // Copies the shared token from SyLanguageServices, whose own static initialization
            // runs as part of this read.
            InitToken = SyLanguageServices.InitToken;
        }

#line default
        /// <summary>
        /// Builder class used to build instances of <see cref="SyOpenStringTableFactor" />.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<SyOpenStringTableFactor>
        {
#line 51
            /// <summary>
            /// Pending file-value keyword. Null means unchanged when there is an Origin and missing
            /// when there is not.
            /// </summary>
            global::Miberia.Sybase.Sql.Ast.SyFileValueKeyword fileValue;
#line 57
            /// <summary>
            /// Member wrapper that can hold either a finished expression or a child builder.
            /// BuildImpl prefers the builder's result when one is set.
            /// </summary>
            Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlExpr> stringExpression;
#line 61
            /// <summary>
            /// Tri-state TABLE choice passed straight to Copy or SyEmit: null leaves it
            /// unspecified, true means present and false means absent.
            /// </summary>
            bool? table;
#line 72
            /// <summary>
            /// Holds either a name or a child builder for the optional table name; null means no
            /// name.
            /// </summary>
            Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlName> tableName;
#line 77
            Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlColumnDefinition, global::Miberia.AnsiSql.AST.SqlComma> columns;
            /// <summary>
            /// Created only when ColumnsBuilder is read. When it exists, BuildImpl builds the
            /// columns from it instead of using the columns field.
            /// </summary>
            Zenletia.Common.AST.SequenceBuilder<global::Miberia.AnsiSql.AST.SqlColumnDefinition, global::Miberia.AnsiSql.AST.SqlComma> columnsBuilder;
#line 83
            /// <summary>
            /// Optional scanning option, held either as a finished node or as a child builder.
            /// </summary>
            Zenletia.Common.AST.BaseBuilder.Member<Miberia.Sybase.Sql.Ast.SyScanningOption> scanningOption;
#line 89
            Zenletia.Common.AST.BaseBuilder.Member<Miberia.AnsiSql.AST.SqlAsCorrelationName> asCorrelationName;
#line 92
            /// <summary>
            /// Options as a finished sequence. It is ignored in BuildImpl once optionsBuilder has
            /// been created.
            /// </summary>
            Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlTableFactorOption> options;
            /// <summary>
            /// Lazy editable view of options. Setting Options clears it so that the newly assigned
            /// sequence is the one BuildImpl uses.
            /// </summary>
            Zenletia.Common.AST.SequenceBuilder<global::Miberia.AnsiSql.AST.ISqlTableFactorOption> optionsBuilder;
#line default
            /// <summary>
            /// Initializes a new instance of the builder.
            /// </summary>
            /// <param name="origin">Origin builder.</param>
            public Builder(SyOpenStringTableFactor origin = default(SyOpenStringTableFactor))
            : base(origin)
            {
                // Without an origin every field keeps its default, and BuildImpl later emits a
                // brand-new node.
                if (origin != null)
                {
            // Only editable members are copied. Keywords and punctuators are not, because Copy
            // takes them from the Origin.
            this.fileValue = origin.FileValue;
            this.stringExpression.Value = origin.StringExpression;
            // Table is recorded only when the origin has the keyword, so an absent keyword leaves
            // table null and Copy keeps the origin's empty value.
            if (origin.Table.HasValue)
            {
                // HasValue is true on this branch, so table becomes true.
                this.table = origin.Table.HasValue;
            }
            // An empty origin TableName leaves the member unset rather than storing an empty
            // Option.
            if (origin.TableName.HasValue)
            {
                this.tableName.Value = origin.TableName.Value;
            }
            // Copies the column sequence itself; no builder is created until ColumnsBuilder is
            // read.
            this.columns = origin.Columns;
            if (origin.ScanningOption.HasValue)
            {
                this.scanningOption.Value = origin.ScanningOption.Value;
            }
            // Required members are copied unconditionally, since the origin is expected to have
            // them.
            this.asCorrelationName.Value = origin.AsCorrelationName;
            this.options = origin.Options;
                }
            }
            
            /// <inheritdoc />
            public override int TypeId
            {
                get
                {
                    return SyConstants.OpenStringTableFactor;
                }
            }

            /// <exclude />
            public global::Miberia.Sybase.Sql.Ast.SyFileValueKeyword FileValue
            {
                get { return this.fileValue; }
                set
                {
                    // Null is refused only for a builder without an origin. With an origin, null
                    // is allowed and makes Copy keep the origin's FileValue.
                    if (this.Origin == null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), "FileValue value can't be null.");
                    }
                    
                    // Marks the builder as changed after the field update.
                    this.fileValue = value;
                    SetModified();
                }
            }
            /// <exclude />
            public Miberia.AnsiSql.AST.SqlExpr StringExpression
            {
                get { return this.stringExpression.Value; }
                set
                {
                    // Null always throws here, even when there is an origin. To discard the
                    // expression a caller must set a different one.
                    this.stringExpression.SetValue(value ?? throw new ArgumentNullException(nameof(value), "StringExpression value can't be null."), this);
                }
            }
            /// <summary>
            /// Returns the child builder for the string expression. The factory is used when no
            /// builder is held yet, and the Member field is passed by ref so the result can be
            /// stored in it.
            /// </summary>
            public TBuilder GetStringExpressionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode: global::Miberia.AnsiSql.AST.SqlExpr
                where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.stringExpression);
            }
            /// <summary>
            /// Attaches an existing child builder. BuildImpl then builds the string expression from
            /// it rather than using a stored value.
            /// </summary>
            public void SetStringExpressionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlExpr
            {
                this.stringExpression.SetBuilder(builder, this);
            }

            /// <exclude />
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlExpr> GetStringExpressionSlot()
            {
                // Proxy that reaches the stringExpression field by reference, so changes made
                // through it affect this builder directly.
                return CreateMemberProxy(this, b => ref b.stringExpression);
            }
            /// <exclude />
            public bool? Table
            {
                get { return this.table; }
                set
                {
                    // Stores the value as given, including null, which restores the default of
                    // keeping the origin's choice.
                    this.table = value;
                    SetModified();
                }
            }
            /// <exclude />
            public Miberia.AnsiSql.AST.SqlName TableName
            {
                get { return this.tableName.Value; }
                set
                {
                    // Null is allowed here, so the table name can be cleared.
                    this.tableName.SetValue(value, this);
                }
            }
            public TBuilder GetTableNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode: global::Miberia.AnsiSql.AST.SqlName
                where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.tableName);
            }
            public void SetTableNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlName
            {
                this.tableName.SetBuilder(builder, this);
            }

            /// <exclude />
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlName> GetTableNameSlot()
            {
                return CreateMemberProxy(this, b => ref b.tableName);
            }
            /// <exclude />
            public Zenletia.Common.AST.SequenceBuilder<global::Miberia.AnsiSql.AST.SqlColumnDefinition, global::Miberia.AnsiSql.AST.SqlComma> ColumnsBuilder
            {
                // Creates the sequence builder on first access from the current columns, then
                // returns the same one on later calls.
                get { return this.columnsBuilder ?? (this.columnsBuilder = CreateSequenceBuilder(this.columns)); }
            }
            public Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.SqlColumnDefinition, global::Miberia.AnsiSql.AST.SqlComma> Columns
            {
                get { return this.columns; }
                set 
                { 
                    this.columns = value;
                    SetModified();
                    // Drops any sequence builder, which would otherwise win over the assigned
                    // value in BuildImpl.
                    this.columnsBuilder = null;
                }
            }
            /// <exclude />
            public Miberia.Sybase.Sql.Ast.SyScanningOption ScanningOption
            {
                get { return this.scanningOption.Value; }
                set
                {
                    // Null is accepted, so the scanning option can be removed.
                    this.scanningOption.SetValue(value, this);
                }
            }
            public TBuilder GetScanningOptionBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode: global::Miberia.Sybase.Sql.Ast.SyScanningOption
                where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.scanningOption);
            }
            /// <summary>
            /// Convenience overload that uses SyScanningOption.Factory to create the child builder.
            /// </summary>
            public global::Miberia.Sybase.Sql.Ast.SyScanningOption.Builder GetScanningOptionBuilder()
            {
                return this.GetScanningOptionBuilder(global::Miberia.Sybase.Sql.Ast.SyScanningOption.Factory);
            }
            public void SetScanningOptionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.Sybase.Sql.Ast.SyScanningOption
            {
                this.scanningOption.SetBuilder(builder, this);
            }

            /// <exclude />
            public Zenletia.Common.AST.MemberProxy<Miberia.Sybase.Sql.Ast.SyScanningOption> GetScanningOptionSlot()
            {
                return CreateMemberProxy(this, b => ref b.scanningOption);
            }
            /// <exclude />
            public Miberia.AnsiSql.AST.SqlAsCorrelationName AsCorrelationName
            {
                get { return this.asCorrelationName.Value; }
                set
                {
                    // Required like StringExpression: null throws whether or not there is an
                    // origin.
                    this.asCorrelationName.SetValue(value ?? throw new ArgumentNullException(nameof(value), "AsCorrelationName value can't be null."), this);
                }
            }
            public TBuilder GetAsCorrelationNameBuilder<TNode, TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode, TBuilder> factory)
                where TNode: global::Miberia.AnsiSql.AST.SqlAsCorrelationName
                where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return ((Zenletia.Common.AST.BaseBuilder.IBaseBuilder)this).GetBuilder(factory, ref this.asCorrelationName);
            }
            public void SetAsCorrelationNameBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder) where TNode : global::Miberia.AnsiSql.AST.SqlAsCorrelationName
            {
                this.asCorrelationName.SetBuilder(builder, this);
            }

            /// <exclude />
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlAsCorrelationName> GetAsCorrelationNameSlot()
            {
                return CreateMemberProxy(this, b => ref b.asCorrelationName);
            }
            /// <exclude />
            public Zenletia.Common.AST.SequenceBuilder<global::Miberia.AnsiSql.AST.ISqlTableFactorOption> OptionsBuilder
            {
                // Lazily wraps the current options in a sequence builder, the same pattern as
                // ColumnsBuilder.
                get { return this.optionsBuilder ?? (this.optionsBuilder = CreateSequenceBuilder(this.options)); }
            }
            public Zenletia.Common.AST.Sequence<global::Miberia.AnsiSql.AST.ISqlTableFactorOption> Options
            {
                get { return this.options; }
                set 
                { 
                    this.options = value;
                    SetModified();
                    // Cleared for the same reason as columnsBuilder when Columns is set.
                    this.optionsBuilder = null;
                }
            }

            /// <inheritdoc />
            protected override SyOpenStringTableFactor BuildImpl()
            {
                // Edits an existing node through Origin.Copy, so the keywords, punctuators and
                // copy tracking come from the origin.
                if (this.Origin != null)
                {
                    // Optional members are wrapped with Option.New, so Copy always receives a
                    // value for them and replaces the origin's. Because the constructor preloaded
                    // the origin's values, members that were not edited still come out the same.
                    return this.Origin.Copy(
                        fileValue: this.fileValue,
                        stringExpression: this.stringExpression.GetValue(),
                        table: this.table,
                        tableName: Zenletia.Common.AST.Option.New(this.tableName.Builder?.Build() ?? this.tableName.Value),
                        columns: this.columnsBuilder?.Build() ?? this.columns,
                        scanningOption: Zenletia.Common.AST.Option.New(this.scanningOption.Builder?.Build() ?? this.scanningOption.Value),
                        asCorrelationName: this.asCorrelationName.Builder?.Build() ?? this.asCorrelationName.Value,
                        options: this.optionsBuilder?.Build() ?? this.options,
                        trackerTokenSource: this.CopyTrackerToken);
                }

                // Without an origin, a new node is emitted from the builder's members and its
                // comments.
                try
                {
                // This path passes no keyword or punctuation tokens; SyEmit.OpenStringTableFactor
                // is called with only the editable members and the comments.
                return  SyEmit.Instance.OpenStringTableFactor(
                        fileValue: this.fileValue,
                        stringExpression: this.stringExpression.GetValue(),
                        table: this.table,
                        tableName: this.tableName.Builder?.Build() ?? this.tableName.Value,
                        columns: this.columnsBuilder?.Build() ?? this.columns,
                        scanningOption: this.scanningOption.Builder?.Build() ?? this.scanningOption.Value,
                        asCorrelationName: this.asCorrelationName.Builder?.Build() ?? this.asCorrelationName.Value,
                        options: this.optionsBuilder?.Build() ?? this.options,
                        comments: this.Comments);
                }
                catch (ArgumentNullException missingMember)
                {
                    // Turns a null-argument failure from node creation into the builder's
                    // missing-member exception, built from the original exception.
                    throw this.GetMissingMemberException(missingMember);
                }                
            }
        }
#line hidden
#line default
    }
}

/*
 * An immutable syntax-tree node for a PostgreSQL ALTER SCHEMA statement. It holds the ALTER and
 * SCHEMA keywords, the schema name and the action (a rename or an owner change, per the grammar
 * above). The internal constructors reject null members. The protected ones skip that check and
 * are used for error nodes and for deserialization. Tree walkers reach the four children through
 * numbered slots in source order, and the serializer writes and reads them in that same order, so
 * the slot indices and the serializer order must stay aligned. The nested Builder edits only the
 * schema name and the action, and builds either a copy of an existing node or a new node through
 * the emitter.
 */
using System;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

/*
<alter_schema_statement> ::= ALTER SCHEMA <schema_name> <alter_schema_action>

<alter_schema_action> ::=   RENAME TO <schema_name>
                          | OWNER TO { <new_owner> | CURRENT_USER | SESSION_USER }
*/

namespace Miberia.Pg.Sql.Ast
{
    public class PgAlterSchemaStatement :
       SqlAlterStatement,
       ISqlCodeUnit,
       IScriptTopLevelElement,
       IPgAst
    {
        public const string NodeName = "AlterSchemaStatement";

        /// <summary>
        /// The four children in source order; GetSlot indices 0–3 and the serializer's write and
        /// read order follow this same sequence.
        /// </summary>
        public readonly SqlKeyword Alter;
        public readonly SqlKeyword Schema;
        public readonly SqlName SchemaName;
        public readonly ISqlAlterStatementAction Action;

        // ISqlCodeUnit implementation    
        public string CodeUnitCategory { get { return "SCHEMA"; } }

        public override ElementKind GetElementKind()
        {
            return ElementKind.AlterSchema;
        }

        #region Constructors

        /// <summary>
        /// MemberValidation runs inside the this(...) argument list, so it executes before the
        /// chained constructor. It either throws or returns true, so the conditional always passes
        /// alter through. The trailing 0 selects the unchecked overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAlterSchemaStatement(SqlKeyword alter, SqlKeyword schema, SqlName schemaName, ISqlAlterStatementAction action)
          : this((MemberValidation(alter, schema, schemaName, action) ? alter : null), schema, schemaName, action, 0) { }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlKeyword alter, SqlKeyword schema, SqlName schemaName, ISqlAlterStatementAction action)
        {
            // Members are tested in the order Alter, Schema, SchemaName, Action, and only the
            // first null one is named; for example, if schema and action are both null, the
            // exception reports "Schema".
            string memberName = (alter is null ? "Alter" : schema is null ? "Schema" : schemaName is null ? "SchemaName" : action is null ? "Action" : null);
            if (memberName is not null)
                throw new ArgumentNullException(memberName, "PgAlterSchemaStatement must not contain null members.");
            return true;
        }

        /// <summary>
        /// Performs no null checks. The unused int parameter only gives this overload a signature
        /// distinct from the validating internal constructor; the serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterSchemaStatement(SqlKeyword alter, SqlKeyword schema, SqlName schemaName, ISqlAlterStatementAction action, int __filler)
          : base(0)
        {
            // Repeated in every constructor, so whichever overload runs first triggers the static
            // initialization.
            _ = InitToken;

            Alter = alter;
            Schema = schema;
            SchemaName = schemaName;
            Action = action;
        }

        /// <summary>
        /// Same validation as the other internal constructor, then chains to the location-based
        /// overload, which passes false as the base isError flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal PgAlterSchemaStatement(SqlKeyword alter, SqlKeyword schema, SqlName schemaName, ISqlAlterStatementAction action, ref LocationInfo locationInfo)
          : this(ref locationInfo, (MemberValidation(alter, schema, schemaName, action) ? alter : null), schema, schemaName, action) { }

        [ExcludeFromCodeCoverage]
        protected PgAlterSchemaStatement(ref LocationInfo locationInfo, SqlKeyword alter, SqlKeyword schema, SqlName schemaName, ISqlAlterStatementAction action)
          : base(ref locationInfo, false)
        {
            _ = InitToken;

            Alter = alter;
            Schema = schema;
            SchemaName = schemaName;
            Action = action;
        }

        /// <summary>
        /// Error nodes built here, and by the text, location-only and PlainAtom overloads below,
        /// leave all four members null, so code that handles error nodes must expect null children.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected PgAlterSchemaStatement(ref LocationInfo locationInfo, bool isError)
          : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected internal PgAlterSchemaStatement(Zenletia.Common.AST.Sequence<PlainAtom> text)
          : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Passes true as isError to the base; NodeFactory uses this overload when it creates an
        /// error node from a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal PgAlterSchemaStatement(ref LocationInfo locationInfo)
          : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected PgAlterSchemaStatement(PlainAtom node)
          : base(node)
        {
            _ = InitToken;
        }

        #endregion
        #region Implementation of AST

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PgConstants.AlterSchemaStatement; } }

        /// <summary>
        /// Index 0 is Alter and 3 is Action; any index outside 0–3 throws, which keeps this
        /// consistent with SlotCount of 4.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) =>
            index switch
            {
                0 => slot.Fill(Alter),
                1 => slot.Fill(Schema),
                2 => slot.Fill(SchemaName),
                3 => slot.Fill(Action),
                _ => throw new ArgumentException("Index out of bounds"),
            };

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 4; } }

        /// <summary>
        /// Supplies error nodes and builders for this node type; an instance is created lazily
        /// through the public Factory property.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<PgAlterSchemaStatement, PgAlterSchemaStatement.Builder>
        {
            protected override PgAlterSchemaStatement CreateErrorNode(ref LocationInfo location)
            {
                return new PgAlterSchemaStatement(ref location);
            }

            protected override PgAlterSchemaStatement CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new PgAlterSchemaStatement(text);
            }

            public override PgAlterSchemaStatement.Builder CreateBuilder(PgAlterSchemaStatement node)
            {
                return new PgAlterSchemaStatement.Builder(node);
            }
        }

        /// <summary>
        /// Copies the language-wide token, so creating any instance first runs this and touches
        /// PgLanguageServices.
        /// </summary>
        static PgAlterSchemaStatement() { InitToken = PgLanguageServices.InitToken; }

        // The use of this artificial value assures that the static constructor will be called
        // the first time any instance of this class is created.
        private static readonly Nil InitToken;

        [ExcludeFromCodeCoverage]
        public static Factory<PgAlterSchemaStatement, PgAlterSchemaStatement.Builder> Factory
        {
            // Created on the first access and reused afterward.
            get { return factory ?? (factory = new NodeFactory()); }
        }
        private static NodeFactory factory = null;

        /// <summary>
        /// A null argument means keep the current value, so a copy can never set a member to null.
        /// The Alter and Schema keywords are always carried over unchanged. TrackCopy then links
        /// the new node to this one using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public PgAlterSchemaStatement Copy(
              SqlName schemaName = null,
              ISqlAlterStatementAction action = null,
                ICopyTrackerTokenSource trackerTokenSource = null)
        {
            PgAlterSchemaStatement copy = PgEmit.Instance.CreateAlterSchemaStatement(
                                            Alter,
                                            Schema,
                                            schemaName ?? SchemaName,
                                            action ?? Action);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        /// <summary>
        /// Unlike Copy, this passes all four children through the replacer, including both
        /// keywords, and builds a fresh node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            return PgEmit.Instance.CreateAlterSchemaStatement(
                                  ctx.Apply(Alter),
                                  ctx.Apply(Schema),
                                  ctx.Apply(SchemaName),
                                  ctx.Apply(Action));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return PgLanguageServices.Instance; } }
        #endregion// Implementation of AST
        #region Serializer

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so a composition container can discover
        /// it without an explicit registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<PgAlterSchemaStatement>
        {
            public override long Key { get { return uniqueKey; } }

            protected override void WriteChildren(PgAlterSchemaStatement node, SerializerContext ctx)
            {
                ctx.Write(node.Alter);
                ctx.Write(node.Schema);
                ctx.Write(node.SchemaName);
                ctx.Write(node.Action);
            }
            /// <summary>
            /// Reads the four values in the same order WriteChildren wrote them and casts each one.
            /// A value of the wrong type throws InvalidCastException. The unchecked constructor is
            /// used, so null children read from the stream are not rejected here.
            /// </summary>
            protected override PgAlterSchemaStatement CreateObject(SerializerContext ctx)
            {
                return new PgAlterSchemaStatement((SqlKeyword) ctx.Read(),
                                                  (SqlKeyword) ctx.Read(),
                                                  (SqlName) ctx.Read(),
                                                  (ISqlAlterStatementAction) ctx.Read(),
                                                  0);
            }
        }

        /// <summary>
        /// Returned by Serializer.Key; changing it changes how this node type is identified to the
        /// serializer.
        /// </summary>
        const long uniqueKey = 0x8feca02f27395d7L;
        #endregion Serializer
        #region Builder

        /// <summary>
        /// Only the schema name and action are editable. The Alter and Schema keywords come from
        /// the origin when copying, or from the emitter when building a new node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<PgAlterSchemaStatement>
        {
            private Member<Miberia.AnsiSql.AST.SqlName> schemaName;
            private Member<Miberia.AnsiSql.AST.ISqlAlterStatementAction> action;

            /// <summary>
            /// With an origin, both members are seeded from it. Without one, they start unset, and
            /// BuildImpl relies on the emitter rejecting any member that is still missing.
            /// </summary>
            public Builder(PgAlterSchemaStatement origin = null)
              : base(origin)
            {
                if (origin is not null)
                {
                    this.schemaName.Value = origin.SchemaName;
                    this.action.Value = origin.Action;
                }
            }

            public override int TypeId { get { return PgConstants.AlterSchemaStatement; } }

            public SqlName SchemaName
            {
                get { return this.schemaName.Value; }
                set
                {
                    // Null is rejected. To keep the origin's value, leave the property unset
                    // instead of assigning null.
                    this.schemaName.SetValue(value ?? throw new ArgumentNullException("value", "SchemaName value can't be null."), this);
                }
            }

            public TBuilder GetSchemaNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : Miberia.AnsiSql.AST.SqlName
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // The field is passed by ref so the base class can read and replace the member in
                // place rather than working on a copy.
                return GetBuilder(factory, ref this.schemaName);
            }

            public void SetSchemaNameBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : Miberia.AnsiSql.AST.SqlName
            {
                this.schemaName.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.SqlName> GetSchemaNameSlot()
            {
                // The ref-returning lambda gives the proxy access to the field itself, so writes
                // through the proxy update this builder.
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.SqlName>(this, builder => ref builder.schemaName);
            }

            public ISqlAlterStatementAction Action
            {
                get { return this.action.Value; }
                set
                {
                    this.action.SetValue(value ?? throw new ArgumentNullException("value", "Action value can't be null."), this);
                }
            }

            public TBuilder GetActionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
            where TNode : class, Miberia.AnsiSql.AST.ISqlAlterStatementAction
            where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.action);
            }

            public void SetActionBuilder<TNode>(IAstBuilder<TNode> builder)
            where TNode : class, Miberia.AnsiSql.AST.ISqlAlterStatementAction
            {
                this.action.SetBuilder(builder, this);
            }

            public MemberProxy<Miberia.AnsiSql.AST.ISqlAlterStatementAction> GetActionSlot()
            {
                return CreateMemberProxy<Builder, Miberia.AnsiSql.AST.ISqlAlterStatementAction>(this, builder => ref builder.action);
            }

            /// <summary>
            /// With an origin, Copy is used, and an unset member falls back to the origin's value
            /// through Copy's null-means-keep rule.
            /// </summary>
            protected override PgAlterSchemaStatement BuildImpl()
            {
                if (Origin is not null)
                {
                    return Origin.Copy(this.schemaName.GetValue(), this.action.GetValue(), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        // Without an origin, the emitter builds a new node carrying the builder's
                        // Comments.
                        return PgEmit.Instance.AlterSchemaStatement(
                                    this.schemaName.GetValue(), this.action.GetValue(),Comments);
                    }
                    catch (ArgumentNullException e)
                    {
                        // An ArgumentNullException from the emitter, for example when Action was
                        // never set, is converted into the builder's missing-member exception.
                        throw GetMissingMemberException(e);
                    }
                }
            }
        }
        #endregion Builder
    }
}

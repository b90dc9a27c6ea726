/*
 * Represents a T-SQL local variable declaration as an immutable syntax node with four members: a
 * required name list, an optional Aas keyword, an optional data type and an optional assignment
 * expression. The internal constructors check the name list and then hand off to protected
 * constructors. Those pass three members to the base class and keep Aas in this class. Copy and
 * Replace rebuild the node through TSqlEmit, and the Serializer writes and reads the members in
 * slot order. The nested Builder gathers member values or child builders and then produces a node,
 * either by copying its origin or by calling TSqlEmit.
 */
using System;
using Zenletia.Common.AST;
using Zenletia.Common;
using Zenletia.Common.Serialization;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Visitor;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlLocalVariableDeclare : Miberia.AnsiSql.AST.SqlLocalVariableDeclare,Miberia.Transact.Sql.Ast.ITSqlAst,Zenletia.Common.AST.IAst,Zenletia.Common.Visitor.IVisitable<Zenletia.Common.AST.IAst>,Zenletia.Common.AST.ILocatable,Miberia.AnsiSql.AST.ISqlCodeUnit,SnowFlake.Common.Script.Ast.IScriptTopLevelElement,Zenletia.Common.AST.ICompound,Miberia.AnsiSql.AST.ISqlReferencingElement,Miberia.AnsiSql.AST.ISqlNamedElement
    {
        /// <summary>
        /// The attribute names VariablesNames as its argument. Both GetSlot and the Serializer put
        /// Aas directly after VariablesNames, as slot 1.
        /// </summary>
        [Zenletia.Common.AST.Compound.AfterAttribute("VariablesNames")]
        public readonly Zenletia.Common.AST.Option<Miberia.AnsiSql.AST.SqlKeyword> Aas;
        public const string NodeName = "LocalVariableDeclare";
        /// <summary>
        /// Assigned only in the static constructor, from TSqlLanguageServices.InitToken. Every
        /// instance constructor reads it into a discard, either directly or by chaining to one that
        /// does.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Starts as null and is created on the first read of the Factory property, then reused.
        /// </summary>
        private static TSqlLocalVariableDeclare.NodeFactory  factory;
        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723842514002L;

        public string CodeUnitCategory
        {
            get
            {
                return "SESSION / BATCH CONTROL";
            }
        }

        public Miberia.AnsiSql.AST.ElementKind GetElementKind()
        {
            return ElementKind.Declare;
        }

        /// <summary>
        /// MemberValidation either throws or returns true, so the ternary always passes
        /// variablesNames through. The trailing default fills the int parameter that selects the
        /// protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlLocalVariableDeclare(Miberia.AnsiSql.AST.SqlNameList variablesNames, Option<Miberia.AnsiSql.AST.SqlKeyword> aas, Option<Miberia.AnsiSql.AST.SqlTypeAttribute> dataType, Option<Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression> assignExpression)
            : this(MemberValidation(variablesNames) ? variablesNames : null, aas, dataType, assignExpression,default)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(Miberia.AnsiSql.AST.SqlNameList variablesNames)
        {
            {
                // A non-null paramName means VariablesNames was null. It is used both as the
                // trigger for the throw and as the exception's parameter name.
                string paramName = variablesNames == null? "VariablesNames" : null;
                if (paramName != null)
                {
                    throw new System.ArgumentNullException(paramName, @"TSqlLocalVariableDeclare must not contain null members.");
                }
            }

            return true;
        }

        /// <summary>
        /// __filler is never read here. It exists only so this signature differs from the internal
        /// constructor with the same member list. Aas is not passed to the base, so this class must
        /// store it itself.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlLocalVariableDeclare(Miberia.AnsiSql.AST.SqlNameList variablesNames, Option<Miberia.AnsiSql.AST.SqlKeyword> aas, Option<Miberia.AnsiSql.AST.SqlTypeAttribute> dataType, Option<Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression> assignExpression, int __filler)
            : base(variablesNames, dataType, assignExpression,default)
        {
            _ = InitToken;
            this.Aas = aas;
        }

        /// <summary>
        /// Same validation as the other internal constructor, with the source location passed by
        /// ref to the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlLocalVariableDeclare(Miberia.AnsiSql.AST.SqlNameList variablesNames, Option<Miberia.AnsiSql.AST.SqlKeyword> aas, Option<Miberia.AnsiSql.AST.SqlTypeAttribute> dataType, Option<Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression> assignExpression, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(variablesNames) ? variablesNames : null, aas, dataType, assignExpression)
        {
        }

        [ExcludeFromCodeCoverage]
        protected TSqlLocalVariableDeclare(ref Zenletia.Common.AST.LocationInfo locationInfo, Miberia.AnsiSql.AST.SqlNameList variablesNames, Option<Miberia.AnsiSql.AST.SqlKeyword> aas, Option<Miberia.AnsiSql.AST.SqlTypeAttribute> dataType, Option<Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression> assignExpression)
            : base(ref locationInfo, variablesNames, dataType, assignExpression)
        {
            _ = InitToken;
            this.Aas = aas;
        }

        /// <summary>
        /// Builds a node flagged by isError without any members, so Aas keeps its default value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlLocalVariableDeclare(ref Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Used by NodeFactory.CreateErrorNode(text) to build a node from raw atoms.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlLocalVariableDeclare(Sequence<PlainAtom> text)
            : base(text)
        {
            _ = InitToken;
        }

        /// <summary>
        /// Always passes true as the error flag. NodeFactory uses this constructor to build error
        /// nodes for a location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlLocalVariableDeclare(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected TSqlLocalVariableDeclare(PlainAtom node)
            : base(node)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.LocalVariableDeclare;
            }
        }

        /// <summary>
        /// Slots run 0 to 3 in the order VariablesNames, Aas, DataType, AssignExpression, matching
        /// SlotCount. VariablesNames is filled directly because it is not an Option. Any other
        /// index, such as 4, throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch(index)
            {
                case 0:
                    return slot.Fill(this.VariablesNames);
                case 1:
                    return this.Aas.Fill(ref slot);
                case 2:
                    return this.DataType.Fill(ref slot);
                case 3:
                    return this.AssignExpression.Fill(ref slot);
                default:
                    throw new System.ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }

        /// <summary>
        /// Hides the base Factory so callers get a factory typed to this node and its Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static new Factory<TSqlLocalVariableDeclare, Builder> Factory
        {
            get { return TSqlLocalVariableDeclare.factory ?? (TSqlLocalVariableDeclare.factory = new NodeFactory()); }
        }

        /// <summary>
        /// A null argument keeps the current member. For aas, true sets Keyword.Aas, false clears
        /// it and null keeps this.Aas. dataType and assignExpression are nullable Options, so
        /// passing an empty Option clears the member, while passing null keeps it. For example,
        /// Copy(aas: false) returns a node with the same names, type and assignment but no Aas.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlLocalVariableDeclare Copy(Miberia.AnsiSql.AST.SqlNameList variablesNames = null, bool? aas = null, Option<Miberia.AnsiSql.AST.SqlTypeAttribute>? dataType = null, Option<Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression>? assignExpression = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = Miberia.Transact.Sql.Ast.TSqlEmit.Instance.CreateLocalVariableDeclare((variablesNames ?? this.VariablesNames), aas != null? (aas.Value ? (Option<Miberia.AnsiSql.AST.SqlKeyword>)(Miberia.AnsiSql.AST.Keyword.Aas) : Option<Miberia.AnsiSql.AST.SqlKeyword>.Empty) : this.Aas, dataType != null? dataType.Value : this.DataType, assignExpression != null? assignExpression.Value : this.AssignExpression);
            // Links the new node to this one through the optional tracker token source.
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        /// <summary>
        /// Runs the replacer context over all four members, including the empty Options, and emits
        /// a new node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return Miberia.Transact.Sql.Ast.TSqlEmit.Instance.CreateLocalVariableDeclare(ctx.Apply<Miberia.AnsiSql.AST.SqlNameList>(this.VariablesNames), ctx.Apply<Miberia.AnsiSql.AST.SqlKeyword>(this.Aas), ctx.Apply<Miberia.AnsiSql.AST.SqlTypeAttribute>(this.DataType), ctx.Apply<Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression>(this.AssignExpression));
        }

        [ExcludeFromCodeCoverage]
        public override LanguageServices Services { get { return TSqlLanguageServices.Instance; } }

        static TSqlLocalVariableDeclare()
        {
            InitToken = TSqlLanguageServices.InitToken;
        }

        /// <summary>
        /// Connects the generic Factory to this node's error constructors and its Builder.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<TSqlLocalVariableDeclare, Builder>
        {
            protected override TSqlLocalVariableDeclare CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new TSqlLocalVariableDeclare(ref location);
            }

            protected override TSqlLocalVariableDeclare CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlLocalVariableDeclare(text);
            }

            public override Builder CreateBuilder(TSqlLocalVariableDeclare node)
            {
                return new Builder(node);
            }
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so that MEF composition can find it.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<TSqlLocalVariableDeclare>
        {
            public override long Key
            {
                get
                {
                    return TSqlLocalVariableDeclare.uniqueKey;
                }
            }

            /// <summary>
            /// The write order must match the read order in CreateObject: the name list first, then
            /// the three Options.
            /// </summary>
            protected override void WriteChildren(TSqlLocalVariableDeclare node, SerializerContext ctx)
            {
                ctx.Write(node.VariablesNames);
                node.Aas.Serialize(ctx);
                node.DataType.Serialize(ctx);
                node.AssignExpression.Serialize(ctx);
            }

            protected override TSqlLocalVariableDeclare CreateObject(SerializerContext ctx)
            {
                // Reads the members in the order WriteChildren wrote them. The default int
                // argument selects the protected constructor instead of the validating internal
                // one.
                return new TSqlLocalVariableDeclare((Miberia.AnsiSql.AST.SqlNameList)ctx.Read(), Option<Miberia.AnsiSql.AST.SqlKeyword>.Read(ctx), Option<Miberia.AnsiSql.AST.SqlTypeAttribute>.Read(ctx), Option<Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression>.Read(ctx),default);
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<TSqlLocalVariableDeclare>
        {
            /// <summary>
            /// Each member holds either a value or a child builder. BuildImpl prefers the child
            /// builder's result when one is set.
            /// </summary>
            private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlNameList> variablesNames;
            /// <summary>
            /// Holds a tri-state flag instead of a keyword. true asks for Keyword.Aas, false asks
            /// for none, and null means no choice has been made.
            /// </summary>
            private bool? aas;
            private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlTypeAttribute> dataType;
            private BaseBuilder.Member<Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression> assignExpression;

            /// <summary>
            /// With an origin, the builder starts from its values. aas becomes true only when the
            /// origin has Aas, and otherwise stays null. Empty Options leave their members unset.
            /// </summary>
            public Builder(TSqlLocalVariableDeclare origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.variablesNames.Value = origin.VariablesNames;
                    if (origin.Aas.HasValue)
                    {
                        this.aas = origin.Aas.HasValue;
                    }
                    if (origin.DataType.HasValue)
                    {
                        this.dataType.Value = origin.DataType.Value;
                    }
                    if (origin.AssignExpression.HasValue)
                    {
                        this.assignExpression.Value = origin.AssignExpression.Value;
                    }
                }
            }

            public override int TypeId
            {
                get
                {
                    return TSqlConstants.LocalVariableDeclare;
                }
            }

            public Miberia.AnsiSql.AST.SqlNameList VariablesNames
            {
                get
                {
                    return this.variablesNames.Value;
                }
                set
                {
                    // A null value throws ArgumentNullException. Any other value is stored, with
                    // this builder passed as the owner.
                    this.variablesNames.SetValue(value ?? (value == default(Miberia.AnsiSql.AST.SqlNameList)? throw new System.ArgumentNullException("value", @"VariablesNames value can't be null.") : value), this);
                }
            }

            /// <summary>
            /// Gets a child builder for the name list from the given factory and keeps it in the
            /// variablesNames member, so that BuildImpl builds it.
            /// </summary>
            public TBuilder GetVariablesNamesBuilder<TNode,TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode,TBuilder> factory) where TNode:Miberia.AnsiSql.AST.SqlNameList where TBuilder:Zenletia.Common.AST.BaseBuilder,Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<Miberia.AnsiSql.AST.SqlNameList,TNode,TBuilder>(factory, ref this.variablesNames);
            }

            /// <summary>
            /// Same as the generic overload, using the default SqlNameList factory.
            /// </summary>
            public Miberia.AnsiSql.AST.SqlNameList.Builder GetVariablesNamesBuilder()
            {
                return this.GetVariablesNamesBuilder<Miberia.AnsiSql.AST.SqlNameList,Miberia.AnsiSql.AST.SqlNameList.Builder>(Miberia.AnsiSql.AST.SqlNameList.Factory);
            }

            public void SetVariablesNamesBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)  where TNode:Miberia.AnsiSql.AST.SqlNameList
            {
                this.variablesNames.SetBuilder(builder, this);
            }

            /// <summary>
            /// The ref accessor lets the proxy read and write the variablesNames member of this
            /// builder directly.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlNameList> GetVariablesNamesSlot()
            {
                return CreateMemberProxy<Builder,Miberia.AnsiSql.AST.SqlNameList>(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlNameList,Builder>((builder) => ref builder.variablesNames));
            }

            /// <summary>
            /// The setter calls SetModified explicitly, because this field is a plain bool? and not
            /// a Member, which would go through SetValue.
            /// </summary>
            public bool? Aas
            {
                get
                {
                    return this.aas;
                }
                set
                {
                    this.aas = value;
                    this.SetModified();
                }
            }

            public Miberia.AnsiSql.AST.SqlTypeAttribute DataType
            {
                get
                {
                    return this.dataType.Value;
                }
                set
                {
                    this.dataType.SetValue(value, this);
                }
            }

            /// <summary>
            /// Works like GetVariablesNamesBuilder, but for the optional data type.
            /// </summary>
            public TBuilder GetDataTypeBuilder<TNode,TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode,TBuilder> factory) where TNode:Miberia.AnsiSql.AST.SqlTypeAttribute where TBuilder:Zenletia.Common.AST.BaseBuilder,Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<Miberia.AnsiSql.AST.SqlTypeAttribute,TNode,TBuilder>(factory, ref this.dataType);
            }

            public void SetDataTypeBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)  where TNode:Miberia.AnsiSql.AST.SqlTypeAttribute
            {
                this.dataType.SetBuilder(builder, this);
            }

            /// <summary>
            /// The proxy reaches the dataType member through a ref accessor, as the name list proxy
            /// does.
            /// </summary>
            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlTypeAttribute> GetDataTypeSlot()
            {
                return CreateMemberProxy<Builder,Miberia.AnsiSql.AST.SqlTypeAttribute>(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlTypeAttribute,Builder>((builder) => ref builder.dataType));
            }

            public Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression AssignExpression
            {
                get
                {
                    return this.assignExpression.Value;
                }
                set
                {
                    this.assignExpression.SetValue(value, this);
                }
            }

            /// <summary>
            /// Works like GetVariablesNamesBuilder, but for the optional assignment expression.
            /// </summary>
            public TBuilder GetAssignExpressionBuilder<TNode,TBuilder>(Zenletia.Common.AST.IBuilderFactory<TNode,TBuilder> factory) where TNode:Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression where TBuilder:Zenletia.Common.AST.BaseBuilder,Zenletia.Common.AST.IAstBuilder<TNode>
            {
                return this.GetBuilder<Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression,TNode,TBuilder>(factory, ref this.assignExpression);
            }

            public void SetAssignExpressionBuilder<TNode>(Zenletia.Common.AST.IAstBuilder<TNode> builder)  where TNode:Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression
            {
                this.assignExpression.SetBuilder(builder, this);
            }

            public Zenletia.Common.AST.MemberProxy<Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression> GetAssignExpressionSlot()
            {
                return CreateMemberProxy<Builder,Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression>(this, new Zenletia.Common.AST.BaseBuilder.MemberAccessor<Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression,Builder>((builder) => ref builder.assignExpression));
            }

            /// <summary>
            /// Nested builders are built first, and their results replace any stored values.
            /// </summary>
            protected override TSqlLocalVariableDeclare BuildImpl()
            {
                // When there is an origin, Copy keeps the origin's Aas if aas is null. Because the
                // constructor sets aas to true only when Aas was present, a builder that is never
                // changed reproduces the origin. Builder comments are not passed on this path.
                if (this.Origin != null)
                {
                    return this.Origin.Copy((this.variablesNames.Builder?.Build() ?? this.variablesNames.Value), this.aas, Option.New<Miberia.AnsiSql.AST.SqlTypeAttribute>(this.dataType.Builder?.Build() ?? this.dataType.Value), Option.New<Miberia.AnsiSql.AST.SqlLocalVariableAssignExpression>(this.assignExpression.Builder?.Build() ?? this.assignExpression.Value), this.CopyTrackerToken);
                }

                try
                {
                    // Without an origin, a null aas becomes false, so no Aas keyword is emitted.
                    // The builder's Comments are attached to the new node.
                    return Miberia.Transact.Sql.Ast.TSqlEmit.Instance.LocalVariableDeclare((this.variablesNames.Builder?.Build() ?? this.variablesNames.Value), (aas ?? default), (this.dataType.Builder?.Build() ?? this.dataType.Value), (this.assignExpression.Builder?.Build() ?? this.assignExpression.Value), this.Comments);
                }
                catch (System.ArgumentNullException exn)
                {
                    // An ArgumentNullException from TSqlEmit, for example when VariablesNames was
                    // never set, is turned into the builder's missing-member exception.
                    throw this.GetMissingMemberException(exn);
                }
            }
        }
    }

} //namespace

/*
 * Defines the syntax-tree node for an Oracle ENABLE or DISABLE constraint clause, together with
 * its factory, serializer and builder. The node is immutable. Its internal constructors reject a
 * null keyword or an empty constraint choice and then delegate to protected constructors that only
 * assign fields. GetSlot, Replace, Copy and the serializer all visit the six members in the same
 * order: keyword, validate option, constraint, using-index, exceptions, cascade. The Builder
 * either edits an existing node, producing a copy through Copy, or assembles a new one through
 * OraEmit. In both cases it turns a missing required member into its own exception.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <summary>
    /// ENABLE | DISABLE [ VALIDATE | NOVALIDATE ]   
    /// { { PRIMARY KEY | constraint_name}   
    ///     [ { UNIQUE (column [ ASC | DESC ] [, column [ ASC | DESC ]]...) |
    ///         USING INDEX [schema.]index   
    ///            [( { CREATE [ ASC | DESC ]   
    ///                 | create_index   
    ///                 [, [ ASC | DESC ]] create_index...
    ///                } )]   
    ///                [ reverse_clause ] [ local_partitioned_index ]  
    ///                [ global_partitioned_index ]   
    ///          | UNIQUE   ( column [ ASC | DESC ] [, column [ ASC | DESC ]]...)   
    ///                USING INDEX [schema.]index  
    ///                [( { CREATE [ ASC | DESC ]   
    ///                     | create_index   
    ///                     [, [ ASC | DESC ]] create_index...
    ///                    } )]   
    ///                [ reverse_clause ] [ local_partitioned_index ]   
    ///                [ global_partitioned_index ]  
    ///         ] [ exceptions_clause ]  
    ///      | FOREIGN KEY (column [, column ]...)  
    ///      |  UNIQUE KEY (column [, column ]...)  
    ///      }   
    ///      [ CASCADE ]
    /// </summary>
    public class OraEnableDisableClause : OraClause
    {
        /// <summary>
        /// Required member; the validating constructors throw ArgumentNullException when it is
        /// null.
        /// </summary>
        public readonly SqlEnableDisableKeyword EnableDisableKeyword;
        public readonly Option<OraValidateNoValidateKeyword> ValidateNoValidate;
        /// <summary>
        /// Required member that holds exactly one constraint form; a choice whose Value is null is
        /// rejected by the validating constructors.
        /// </summary>
        public readonly Choice<
            SqlPrimaryKey,
            SqlConstraintNameDefinition,
            OraUniqueWithNameList
        > Constraint;
        public readonly Option<OraUsingIndexClause> UsingIndex;
        public readonly Option<OraExceptionsClause> ExceptionsClause;
        /// <summary>
        /// Present only when CASCADE was written; Copy and the builder rebuild it from a bool
        /// rather than taking a keyword.
        /// </summary>
        public readonly Option<SqlKeyword> Cascade;
        public const string NodeName = "EnableDisableClause";
        /// <summary>
        /// Created lazily by the Factory property on first access.
        /// </summary>
        private static NodeFactory factory;

        /// <summary>
        /// Identifies this node type to the serialization layer, so it must stay stable for
        /// already-written data to be readable.
        /// </summary>
        private const long uniqueKey = 639276723778634477L;

        /// <summary>
        /// Validating constructor for nodes without location information. Validation runs inside
        /// the constructor initializer, so an invalid argument throws before any base constructor
        /// executes.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraEnableDisableClause(
            SqlEnableDisableKeyword enableDisableKeyword,
            Option<OraValidateNoValidateKeyword> validateNoValidate,
            Choice<
                SqlPrimaryKey,
                SqlConstraintNameDefinition,
                OraUniqueWithNameList
            > constraint,
            Option<OraUsingIndexClause> usingIndex,
            Option<OraExceptionsClause> exceptionsClause,
            Option<SqlKeyword> cascade
        ) : this(MemberValidation(enableDisableKeyword, constraint) ? enableDisableKeyword : null, validateNoValidate, constraint, usingIndex, exceptionsClause, cascade, 0)
        
        {
        }

        /// <summary>
        /// Returns true or throws and never returns false, so the ternary in the calling
        /// initializers always passes the keyword through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlEnableDisableKeyword enableDisableKeyword, Choice<SqlPrimaryKey, SqlConstraintNameDefinition, OraUniqueWithNameList> constraint)
        {
            // The keyword is checked first, so when both are missing the exception names
            // EnableDisableKeyword.
            var paramName = enableDisableKeyword == null ? "EnableDisableKeyword" : constraint.Value == null ? "Constraint" : null;
            if (paramName != null)
                throw new ArgumentNullException(paramName, "OraEnableDisableClause must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns without validation. The trailing int exists only to give this overload a
        /// different signature from the internal one with the same member parameters, and the
        /// serializer calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraEnableDisableClause(
            SqlEnableDisableKeyword enableDisableKeyword,
            Option<OraValidateNoValidateKeyword> validateNoValidate,
            Choice<
                SqlPrimaryKey,
                SqlConstraintNameDefinition,
                OraUniqueWithNameList
            > constraint,
            Option<OraUsingIndexClause> usingIndex,
            Option<OraExceptionsClause> exceptionsClause,
            Option<SqlKeyword> cascade,
            int __filler
        ) : base(0)
        {
            EnableDisableKeyword = enableDisableKeyword;
            ValidateNoValidate = validateNoValidate;
            Constraint = constraint;
            UsingIndex = usingIndex;
            ExceptionsClause = exceptionsClause;
            Cascade = cascade;
        }

        /// <summary>
        /// Validating constructor for parsed nodes; it keeps the source location passed by
        /// reference.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraEnableDisableClause(
            SqlEnableDisableKeyword enableDisableKeyword,
            Option<OraValidateNoValidateKeyword> validateNoValidate,
            Choice<
                SqlPrimaryKey,
                SqlConstraintNameDefinition,
                OraUniqueWithNameList
            > constraint,
            Option<OraUsingIndexClause> usingIndex,
            Option<OraExceptionsClause> exceptionsClause,
            Option<SqlKeyword> cascade,
            ref LocationInfo locationInfo
        ) : this(ref locationInfo, MemberValidation(enableDisableKeyword, constraint) ? enableDisableKeyword : null, validateNoValidate, constraint, usingIndex, exceptionsClause, cascade)
        {
        }

        /// <summary>
        /// Non-validating counterpart that passes false for the base error flag, marking the node
        /// as well-formed.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraEnableDisableClause(
            ref LocationInfo locationInfo,
            SqlEnableDisableKeyword enableDisableKeyword,
            Option<OraValidateNoValidateKeyword> validateNoValidate,
            Choice<
                SqlPrimaryKey,
                SqlConstraintNameDefinition,
                OraUniqueWithNameList
            > constraint,
            Option<OraUsingIndexClause> usingIndex,
            Option<OraExceptionsClause> exceptionsClause,
            Option<SqlKeyword> cascade
        ) : base(ref locationInfo, false)
        {
            EnableDisableKeyword = enableDisableKeyword;
            ValidateNoValidate = validateNoValidate;
            Constraint = constraint;
            UsingIndex = usingIndex;
            ExceptionsClause = exceptionsClause;
            Cascade = cascade;
        }
        
        /// <summary>
        /// Location-only constructor that leaves every member unset; the caller decides through
        /// isError whether the node counts as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraEnableDisableClause(
            ref LocationInfo locationInfo,
            bool isError
        ) : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error node built from raw source text; the factory uses it when a clause cannot be
        /// parsed into members.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraEnableDisableClause(
            Sequence<PlainAtom> text
        ) : base(text)
        {
        }
        
        /// <summary>
        /// Error node that has a location but no members, used by NodeFactory.CreateErrorNode.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraEnableDisableClause(
            ref LocationInfo locationInfo
        ) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraEnableDisableClause(PlainAtom node)
            : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => OraConstants.EnableDisableClause;
        
        /// <summary>
        /// Exposes the members by position to generic tree code; index must lie between 0 and 5,
        /// matching SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            // Optional and choice members fill the slot themselves, so an absent option is handled
            // inside Fill rather than here.
            switch (index)
            {
                // EnableDisableKeyword
                case 0: return slot.Fill(EnableDisableKeyword);
                // ValidateNoValidate
                case 1: return ValidateNoValidate.Fill(ref slot);
                // Constraint
                case 2: return Constraint.Fill(ref slot);
                // UsingIndex
                case 3: return UsingIndex.Fill(ref slot);
                // ExceptionsClause
                case 4: return ExceptionsClause.Fill(ref slot);
                // Cascade
                case 5: return Cascade.Fill(ref slot);
                // Any index outside 0..5 throws, so SlotCount and these cases must change
                // together.
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 6;
        
        /// <summary>
        /// The static factory is shared by all callers and is built on first access by the
        /// null-coalescing assignment.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new static Factory<OraEnableDisableClause, OraEnableDisableClause.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }

        /// <summary>
        /// Each null or default argument means "keep this node's value". For example, Copy(cascade:
        /// false) keeps every member and drops CASCADE, while Copy(cascade: true) adds the CASCADE
        /// keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraEnableDisableClause Copy(
            SqlEnableDisableKeyword enableDisableKeyword = null,
            Option<OraValidateNoValidateKeyword>? validateNoValidate = null,
            Choice<
                SqlPrimaryKey,
                SqlConstraintNameDefinition,
                OraUniqueWithNameList
            > constraint = default,
            Option<OraUsingIndexClause>? usingIndex = null,
            Option<OraExceptionsClause>? exceptionsClause = null,
            bool? cascade = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        )
        {
            // Goes through OraEmit, so the copy is built the same way as nodes made by the
            // builder.
            var n = OraEmit.Instance.CreateEnableDisableClause(
                enableDisableKeyword == null ? EnableDisableKeyword : enableDisableKeyword,
                validateNoValidate.HasValue ? validateNoValidate.Value : ValidateNoValidate,
                constraint.Kind == ChoiceKind.None ? Constraint : constraint,
                usingIndex.HasValue ? usingIndex.Value : UsingIndex,
                exceptionsClause.HasValue ? exceptionsClause.Value : ExceptionsClause,
                cascade.HasValue ? cascade.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Cascade : Option.Empty : Cascade
            );
            // Links the new node to this one through the optional tracker source before it is
            // returned.
            this.TrackCopy(n, trackerTokenSource);
            return n;
        }
        
        /// <summary>
        /// Lets a replacer rewrite any child; each member passes through ctx.Apply, and a new node
        /// is assembled from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return OraEmit.Instance.CreateEnableDisableClause(
                ctx.Apply(EnableDisableKeyword),
                ctx.Apply(ValidateNoValidate),
                ctx.Apply(Constraint),
                ctx.Apply(UsingIndex),
                ctx.Apply(ExceptionsClause),
                ctx.Apply(Cascade)
            );
        }

        /// <summary>
        /// Supplies error nodes and builders to the generic factory machinery for this node type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        new class NodeFactory : Factory<OraEnableDisableClause, OraEnableDisableClause.Builder>
        {
            protected override OraEnableDisableClause CreateErrorNode(ref LocationInfo location)
            {
                return new OraEnableDisableClause(ref location);
            }

            protected override OraEnableDisableClause CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new OraEnableDisableClause(text);
            }

            public override OraEnableDisableClause.Builder CreateBuilder(OraEnableDisableClause node)
            {
                return new OraEnableDisableClause.Builder(node);
            }
        }

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate, so the serialization layer finds it
        /// without explicit registration.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<OraEnableDisableClause>
        {
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes the members in slot order; CreateObject reads them back in exactly this
            /// order, so the two methods must change together.
            /// </summary>
            protected override void WriteChildren(OraEnableDisableClause node, SerializerContext ctx)
            {
                ctx.Write(node.EnableDisableKeyword);
                node.ValidateNoValidate.Serialize(ctx);
                node.Constraint.Serialize(ctx);
                node.UsingIndex.Serialize(ctx);
                node.ExceptionsClause.Serialize(ctx);
                node.Cascade.Serialize(ctx);
            }
        
            /// <summary>
            /// Uses the non-validating constructor, so a stream missing the keyword or constraint
            /// is not rejected here.
            /// </summary>
            protected override OraEnableDisableClause CreateObject(SerializerContext ctx)
            {
                return new OraEnableDisableClause(
                    (SqlEnableDisableKeyword)ctx.Read(),
                    Option<OraValidateNoValidateKeyword>.Read(ctx),
                    Choice<SqlPrimaryKey, SqlConstraintNameDefinition, OraUniqueWithNameList>.Read(ctx),
                    Option<OraUsingIndexClause>.Read(ctx),
                    Option<OraExceptionsClause>.Read(ctx),
                    Option<SqlKeyword>.Read(ctx), 0);
            }
        }
        
        /// <summary>
        /// Mutable counterpart of the node. When an origin node is given, unset members fall back
        /// to the origin's values through Copy. Without an origin, every member must be supplied
        /// before Build.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public new class Builder : CompoundBuilder<OraEnableDisableClause>
        {
            private SqlEnableDisableKeyword enableDisableKeyword;
            /// <summary>
            /// Holds the keyword directly, so null stands for "no VALIDATE/NOVALIDATE" instead of
            /// an empty Option.
            /// </summary>
            private OraValidateNoValidateKeyword validateNoValidate;
            private Choice<
                SqlPrimaryKey,
                SqlConstraintNameDefinition,
                OraUniqueWithNameList
            > constraint;
            /// <summary>
            /// Created on demand by ConstraintBuilder. Once it exists, BuildImpl builds the
            /// constraint from it instead of from the constraint field.
            /// </summary>
            private ChoiceBuilder<
                SqlPrimaryKey,
                SqlConstraintNameDefinition,
                OraUniqueWithNameList
            > constraintBuilder;
            /// <summary>
            /// Each Member holds either a finished node or a nested builder, and BuildImpl prefers
            /// the builder.
            /// </summary>
            private Member<OraUsingIndexClause> usingIndex;
            private Member<OraExceptionsClause> exceptionsClause;
            /// <summary>
            /// A null value leaves CASCADE unchanged on an origin and omits it on a new node; true
            /// adds it and false removes it.
            /// </summary>
            private bool? cascade;

            /// <summary>
            /// Copies the origin's members so that the getters report the current values before any
            /// edit.
            /// </summary>
            public Builder(OraEnableDisableClause origin = null) : base(origin)
            {
                if (origin != null)
                {
                    enableDisableKeyword = origin.EnableDisableKeyword;
                    if (origin.ValidateNoValidate.HasValue)
                        validateNoValidate = origin.ValidateNoValidate.Value;
                    constraint = origin.Constraint;
                    if (origin.UsingIndex.HasValue)
                        usingIndex.Value = origin.UsingIndex.Value;
                    if (origin.ExceptionsClause.HasValue)
                        exceptionsClause.Value = origin.ExceptionsClause.Value;
                    // Runs only when CASCADE is present, so this stores true; when CASCADE is
                    // absent the field stays null and Copy keeps the origin's empty value.
                    if (origin.Cascade.HasValue)
                        cascade = origin.Cascade.HasValue;
                }
            }

            [ExcludeFromCodeCoverage]
            public override int TypeId => OraConstants.EnableDisableClause;

            [ExcludeFromCodeCoverage]
            public SqlEnableDisableKeyword EnableDisableKeyword
            {
                get => enableDisableKeyword;
                set
                {
                    // Null is rejected only for a builder without an origin. With an origin, null
                    // is passed to Copy, which then keeps the original keyword.
                    if (Origin == null && value == null)
                    {
                        throw new ArgumentNullException(nameof(value), @"EnableDisableKeyword value can't be null.");
                    }

                    enableDisableKeyword = value;
                    SetModified();
                }

            }

            [ExcludeFromCodeCoverage]
            public OraValidateNoValidateKeyword ValidateNoValidate
            {
                get => validateNoValidate;
                set
                {
                    validateNoValidate = value;
                    SetModified();
                }

            }

            /// <summary>
            /// Starts from the current constraint value on first access. Later edits through it
            /// take effect at build time.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public ChoiceBuilder<
                SqlPrimaryKey,
                SqlConstraintNameDefinition,
                OraUniqueWithNameList
            > ConstraintBuilder
            {
                get
                {
                    return constraintBuilder ??
                          (constraintBuilder = CreateChoiceBuilder(constraint));
                }
            }

            [ExcludeFromCodeCoverage]
            public Choice<
                SqlPrimaryKey,
                SqlConstraintNameDefinition,
                OraUniqueWithNameList
            > Constraint
            {
                get => constraint;
                set
                {
                    // Same rule as the keyword: null is allowed with an origin because Copy treats
                    // it as "keep".
                    if (Origin == null && value.Value == null)
                    {
                        throw new ArgumentNullException(nameof(value), @"Constraint value can't be null.");
                    }

                    constraint = value;
                    SetModified();
                    // Drops any pending choice builder so that BuildImpl uses this assigned value
                    // instead of an older nested builder.
                    constraintBuilder = null;
                }

            }

            [ExcludeFromCodeCoverage]
            public OraUsingIndexClause UsingIndex
            {
                get => usingIndex.Value;
                // Setting a value through the Member also records the change on this builder.
                set => usingIndex.SetValue(value, this);
            }

            /// <summary>
            /// Returns the nested builder for the using-index member, as produced by the given
            /// factory, and keeps it in the member field. From then on that builder supplies the
            /// member at build time.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public TBuilder GetUsingIndexBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraUsingIndexClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref usingIndex);
            }

            [ExcludeFromCodeCoverage]
            public void SetUsingIndexBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraUsingIndexClause
            {
                usingIndex.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns a reference to the field, so the proxy reads and writes
            /// the builder's own member in place without capturing it.
            /// </summary>
            [ExcludeFromCodeCoverage]
            public MemberProxy<OraUsingIndexClause> GetUsingIndexSlot()
            {
                return CreateMemberProxy<Builder, OraUsingIndexClause>(this,
                    static builder => ref builder.usingIndex
                );
            }

            [ExcludeFromCodeCoverage]
            public OraExceptionsClause ExceptionsClause
            {
                get => exceptionsClause.Value;
                set => exceptionsClause.SetValue(value, this);
            }

            [ExcludeFromCodeCoverage]
            public TBuilder GetExceptionsClauseBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : OraExceptionsClause where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref exceptionsClause);
            }

            [ExcludeFromCodeCoverage]
            public void SetExceptionsClauseBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraExceptionsClause
            {
                exceptionsClause.SetBuilder(builder, this);
            }

            [ExcludeFromCodeCoverage]
            public MemberProxy<OraExceptionsClause> GetExceptionsClauseSlot()
            {
                return CreateMemberProxy<Builder, OraExceptionsClause>(this,
                    static builder => ref builder.exceptionsClause
                );
            }

            [ExcludeFromCodeCoverage]
            public bool? Cascade
            {
                get => cascade;
                set
                {
                    cascade = value;
                    SetModified();
                }

            }

            /// <summary>
            /// Two paths: an edited origin is copied with overrides, otherwise a new node is
            /// emitted with the builder's comments attached.
            /// </summary>
            [ExcludeFromCodeCoverage]
            protected override OraEnableDisableClause BuildImpl()
            {
                if (Origin != null)
                {
                    // A constraint built from the choice builder is stored back into the field, so
                    // the getter afterwards returns the built value.
                    return Origin.Copy(
                        enableDisableKeyword,
                        validateNoValidate,
                        constraintBuilder != null ? constraint = constraintBuilder.Build() : constraint,
                        Option.New(usingIndex.Builder?.Build() ?? usingIndex.Value),
                        Option.New(exceptionsClause.Builder?.Build() ?? exceptionsClause.Value),
                        cascade,
                        CopyTrackerToken
                    );
                }
                
                // The emit call takes the constraint before the validate keyword, unlike Copy, so
                // the argument order must follow each callee.
                try
                {
                    return OraEmit.Instance.EnableDisableClause(
                        enableDisableKeyword,
                        constraintBuilder != null ? constraint = constraintBuilder.Build() : constraint,
                        validateNoValidate,
                        usingIndex.Builder?.Build() ?? usingIndex.Value,
                        exceptionsClause.Builder?.Build() ?? exceptionsClause.Value,
                        cascade,
                        Comments
                    );
                }
                catch(ArgumentNullException ex)
                {
                    // Turns the null-argument failure into the builder's missing-member exception,
                    // which the caller sees instead of ArgumentNullException.
                    throw GetMissingMemberException(ex);
                }
            }
        } 
    }
}

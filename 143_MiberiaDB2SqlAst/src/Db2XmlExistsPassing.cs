/*
 * Represents the PASSING clause of a DB2 XMLEXISTS predicate as a node with readonly members: a
 * required PASSING keyword, optional BY and REF keywords, and a comma-separated sequence of XQuery
 * arguments. The internal constructors validate the required members, then chain to protected
 * constructors that only store fields. The error, bucket and plain-atom constructors pass a
 * location or raw text straight to the base class and set no members. The nested Serializer,
 * GetSlot and Replace all walk the children in the same order: Passing, By, Ref, Arguments.
 * Changes go through Builder or Copy, which produce a new node through Db2Emit instead of altering
 * this one.
 */
namespace Miberia.DB2.Sql.Ast
{
    using Zenletia.Common.AST;
    using System;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Miberia.AnsiSql.AST;

    public class Db2XmlExistsPassing
        : Db2Compound
    {
        public const string NodeName = "XmlExistsPassing";
        /// <summary>
        /// Required: both validating constructors throw ArgumentNullException when it is null.
        /// </summary>
        public readonly Miberia.AnsiSql.AST.SqlKeyword Passing;
        /// <summary>
        /// Empty when BY is absent. Copy and Builder treat it as a yes/no choice, where yes maps to
        /// Keyword.By.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<SqlKeyword> By;
        public readonly Zenletia.Common.AST.Option<SqlKeyword> Ref;
        public readonly Zenletia.Common.AST.Sequence<Db2XQueryArgument, Miberia.AnsiSql.AST.SqlComma> Arguments;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer, so a null Passing or Arguments
        /// throws before any field is set. Its true result only lets passing flow through the
        /// conditional into the storing constructor.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2XmlExistsPassing(global::Miberia.AnsiSql.AST.SqlKeyword passing, Zenletia.Common.AST.Option<SqlKeyword> by, Zenletia.Common.AST.Option<SqlKeyword> @ref, Zenletia.Common.AST.Sequence<Db2XQueryArgument, Miberia.AnsiSql.AST.SqlComma> arguments)
            : this(MemberValidation(passing, arguments) ? passing : null, by, @ref, arguments, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(global::Miberia.AnsiSql.AST.SqlKeyword passing, Zenletia.Common.AST.Sequence<Db2XQueryArgument, Miberia.AnsiSql.AST.SqlComma> arguments)
        {
            // Passing is checked before Arguments, so when both are null the exception names
            // Passing. By and Ref are not checked here.
            string param = passing == null ? "Passing" : arguments == null ? "Arguments" : null;
            if (param != null)
                throw new ArgumentNullException(param, "Db2XmlExistsPassing must not contain null members.");
            return true;
        }

        /// <summary>
        /// Stores members without any checks. The unused __filler argument only separates this
        /// signature from the validating one with the same members, and the Serializer calls it
        /// directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2XmlExistsPassing(global::Miberia.AnsiSql.AST.SqlKeyword passing, Zenletia.Common.AST.Option<SqlKeyword> by, Zenletia.Common.AST.Option<SqlKeyword> @ref, Zenletia.Common.AST.Sequence<Db2XQueryArgument, Miberia.AnsiSql.AST.SqlComma> arguments, int __filler)
            : base(0)
        {
            Passing = passing;
            By = by;
            Ref = @ref;
            Arguments = arguments;
        }

        /// <summary>
        /// Same validation as the first constructor, followed by the location-aware storing
        /// constructor, which records where the node came from.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal Db2XmlExistsPassing(global::Miberia.AnsiSql.AST.SqlKeyword passing, Zenletia.Common.AST.Option<SqlKeyword> by, Zenletia.Common.AST.Option<SqlKeyword> @ref, Zenletia.Common.AST.Sequence<Db2XQueryArgument, Miberia.AnsiSql.AST.SqlComma> arguments, ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(passing, arguments) ? passing : null, by, @ref, arguments)
        {
        }

        [ExcludeFromCodeCoverage]
        protected Db2XmlExistsPassing(ref Zenletia.Common.AST.LocationInfo locationInfo, global::Miberia.AnsiSql.AST.SqlKeyword passing, Zenletia.Common.AST.Option<SqlKeyword> by, Zenletia.Common.AST.Option<SqlKeyword> @ref, Zenletia.Common.AST.Sequence<Db2XQueryArgument, Miberia.AnsiSql.AST.SqlComma> arguments)
            : base(ref locationInfo, false)
        {
            Passing = passing;
            By = by;
            Ref = @ref;
            Arguments = arguments;
        }

        /// <summary>
        /// Sets only the location and the caller's error flag. All members keep their default
        /// values.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected Db2XmlExistsPassing(ref global::Zenletia.Common.AST.LocationInfo locationInfo, bool isError)
            : base(ref locationInfo, isError)
        {
        }

        #region Bucket Constructor

        [ExcludeFromCodeCoverage]
        protected internal Db2XmlExistsPassing(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }

        #endregion


        #region Error Constructor

        /// <summary>
        /// Always passes true as the error flag. NodeFactory uses it to make an error node for a
        /// known location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal Db2XmlExistsPassing(ref global::Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }

        #endregion

        [ExcludeFromCodeCoverage]
        protected Db2XmlExistsPassing(global::Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }

        /// <summary>
        /// Exported as an ISerializerDelegate so it can be discovered through MEF composition.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer
            : Zenletia.Common.AST.Compound.CompoundSerializer<global::Miberia.DB2.Sql.Ast.Db2XmlExistsPassing>
        {
            public override long Key
            {
                get { return uniqueKey; }
            }

            /// <summary>
            /// The write order here must match the read order in CreateObject, or the children
            /// would be read back into the wrong members.
            /// </summary>
            protected override void WriteChildren(global::Miberia.DB2.Sql.Ast.Db2XmlExistsPassing node, global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Passing);
                Zenletia.Common.AST.OptionExt.Serialize(node.By, ctx);
                Zenletia.Common.AST.OptionExt.Serialize(node.Ref, ctx);
                Zenletia.Common.AST.SequenceExt.Serialize(node.Arguments, ctx);
            }

            protected override global::Miberia.DB2.Sql.Ast.Db2XmlExistsPassing CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Reads Passing, By, Ref and then Arguments, matching WriteChildren. It uses the
                // __filler constructor, so MemberValidation is not rerun on deserialized data.
                return new global::Miberia.DB2.Sql.Ast.Db2XmlExistsPassing((global::Miberia.AnsiSql.AST.SqlKeyword)ctx.Read(), Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx), Zenletia.Common.AST.Option<SqlKeyword>.Read(ctx), Zenletia.Common.AST.Sequence<Db2XQueryArgument, Miberia.AnsiSql.AST.SqlComma>.Read(ctx), 0);
            }
        }

        private const long uniqueKey = 639276723740574956L;

        /// <summary>
        /// Supplies error nodes, built from a location or from raw text, and builders seeded from
        /// an existing node for the shared Factory base type.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory
            : Zenletia.Common.AST.Factory<Db2XmlExistsPassing, Builder>
        {
            protected override Db2XmlExistsPassing CreateErrorNode(ref global::Zenletia.Common.AST.LocationInfo location)
            {
                return new Db2XmlExistsPassing(ref location);
            }
            protected override Db2XmlExistsPassing CreateErrorNode(global::Zenletia.Common.AST.Sequence<global::Zenletia.Common.AST.PlainAtom> text)
            {
                return new Db2XmlExistsPassing(text);
            }
            public override Db2XmlExistsPassing.Builder CreateBuilder(Db2XmlExistsPassing node)
            {
                return new Db2XmlExistsPassing.Builder(node);
            }
        }

        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static global::Zenletia.Common.AST.Factory<Db2XmlExistsPassing, Db2XmlExistsPassing.Builder> Factory
        {
            // The factory is created on first access and reused for every later call.
            get { return factory ?? (factory = new NodeFactory()); }
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return global::Miberia.DB2.Sql.Ast.Db2Constants.XmlExistsPassing; }
        }
        /// <summary>
        /// Index order matches SlotCount and the serializer order. Any index outside 0 to 3 throws
        /// ArgumentException. The optional and sequence children are filled through OptionExt and
        /// SequenceExt.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref global::Zenletia.Common.AST.Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Passing);
                case 1: return OptionExt.Fill(By, ref slot);
                case 2: return OptionExt.Fill(Ref, ref slot);
                case 3: return SequenceExt.Fill(Arguments, ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }

        /// <summary>
        /// Exposes BY and REF as nullable flags, and Arguments as either a sequence or a sequence
        /// builder. It has no Passing member, so Passing reaches a copied node only from the
        /// origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder
            : Zenletia.Common.AST.CompoundBuilder<Db2XmlExistsPassing>
        {
            public Builder(Db2XmlExistsPassing origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    // Copies presence only. A present BY sets the flag to true, while an absent
                    // one leaves it null, which Copy later reads as "keep the origin's value". The
                    // same applies to Ref on the next line.
                    if (origin.By.HasValue) this.by = origin.By.HasValue;
                    if (origin.Ref.HasValue) this.@ref = origin.Ref.HasValue;
                    this.arguments = origin.Arguments;
                }
            }

            public override int TypeId { get { return global::Miberia.DB2.Sql.Ast.Db2Constants.XmlExistsPassing; } }
            #region Children validation
            /// <summary>
            /// null means unset. true requests the keyword and false requests its removal.
            /// </summary>
            System.Nullable<bool> by;
            System.Nullable<bool> @ref;
            #endregion
            #region Sequence and sequence builder invalidation
            Zenletia.Common.AST.Sequence<Db2XQueryArgument, Miberia.AnsiSql.AST.SqlComma> arguments;
            /// <summary>
            /// Created lazily from arguments by ArgumentsBuilder. Once it exists, BuildImpl builds
            /// from it instead of from arguments.
            /// </summary>
            Zenletia.Common.AST.SequenceBuilder<Db2XQueryArgument, Miberia.AnsiSql.AST.SqlComma> argumentsBuilder;
            #endregion

            #region Children accessors and mutators
            public System.Nullable<bool> By
            {
                get { return this.by; }
                set
                {
                    this.by = value;
                    SetModified();
                }
            }
            public System.Nullable<bool> Ref
            {
                get { return this.@ref; }
                set
                {
                    this.@ref = value;
                    SetModified();
                }
            }
            #endregion
            #region Sequence accessors and mutators
            public Zenletia.Common.AST.SequenceBuilder<Db2XQueryArgument, Miberia.AnsiSql.AST.SqlComma> ArgumentsBuilder
            {
                get { return this.argumentsBuilder ?? (this.argumentsBuilder = CreateSequenceBuilder<global::Miberia.DB2.Sql.Ast.Db2XQueryArgument, Miberia.AnsiSql.AST.SqlComma>(this.arguments)); }
            }

            public Zenletia.Common.AST.Sequence<Db2XQueryArgument, Miberia.AnsiSql.AST.SqlComma> Arguments
            {
                get { return this.arguments; }
                set
                {
                    this.arguments = value;
                    SetModified();
                    // Without this reset, BuildImpl would still prefer the earlier builder over
                    // the sequence just assigned.
                    this.argumentsBuilder = null; //invalidate the builder
                }
            }
            #endregion

            /// <summary>
            /// With an origin, unset flags and a null sequence fall back to the origin's members
            /// through Copy, and the copy is tracked via CopyTrackerToken. Without an origin,
            /// Db2Emit builds the node, and any ArgumentNullException from a missing member is
            /// rethrown through GetMissingMemberException.
            /// </summary>
            protected override Db2XmlExistsPassing BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(
                        @by: this.by,
                        @ref: this.@ref,
                        arguments: (((Zenletia.Common.AST.BaseBuilder<Zenletia.Common.AST.Sequence<Db2XQueryArgument, Miberia.AnsiSql.AST.SqlComma>>)this.argumentsBuilder)?.Build() ?? this.arguments),
                        trackerTokenSource: CopyTrackerToken
                    );
                }

                try
                {
                    return Db2Emit.Instance.XmlExistsPassing(
                        @by: this.by,
                        @ref: this.@ref,
                        arguments: (((Zenletia.Common.AST.BaseBuilder<Zenletia.Common.AST.Sequence<Db2XQueryArgument, Miberia.AnsiSql.AST.SqlComma>>)this.argumentsBuilder)?.Build() ?? this.arguments),
                        comments: Comments
                    );
                }
                catch (ArgumentNullException nae)
                {
                    throw GetMissingMemberException(nae);
                }
            }
        }

        [ExcludeFromCodeCoverage]
        public Db2XmlExistsPassing Copy(bool? @by = null, bool? @ref = null, global::Zenletia.Common.AST.Sequence<Db2XQueryArgument, Miberia.AnsiSql.AST.SqlComma> arguments = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var newNode = Db2Emit.Instance.CreateXmlExistsPassing(this.Passing, @by.HasValue ? (@by.Value ? (Zenletia.Common.AST.Option<SqlKeyword>)(SqlKeyword)global::Miberia.AnsiSql.AST.Keyword.By : (Zenletia.Common.AST.Option<SqlKeyword>)global::Zenletia.Common.AST.Option.Empty) : this.By, @ref.HasValue ? (@ref.Value ? (Zenletia.Common.AST.Option<SqlKeyword>)(SqlKeyword)Miberia.AnsiSql.AST.Keyword.Ref : (Zenletia.Common.AST.Option<SqlKeyword>)global::Zenletia.Common.AST.Option.Empty) : this.Ref, arguments ?? this.Arguments);
            TrackCopy(newNode, trackerTokenSource);
            return newNode;
        }

        [ExcludeFromCodeCoverage]
        protected override Zenletia.Common.AST.Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies ctx to every child, including the optional and sequence ones, and rebuilds
            // the node from the results through Db2Emit.
            return Db2Emit.Instance.CreateXmlExistsPassing(ctx.Apply(this.Passing), ctx.Apply(this.By), ctx.Apply(this.Ref), ctx.Apply(this.Arguments));
        }
    }
}

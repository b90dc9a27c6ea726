/*
 * Models a Hive-style TBLPROPERTIES clause as a syntax-tree node made of the keyword, an opening
 * parenthesis, a comma-separated sequence of DDL options and a closing parenthesis. The
 * public-facing constructors run MemberValidation before assigning anything, so a null member
 * throws ArgumentNullException, while the error constructors build a node with no members. GetSlot
 * exposes the four members in source order, and the Serializer writes and reads them in that same
 * order. Copy and Replace rebuild the node through HvEmit. The Builder edits only the option
 * sequence, either by replacing it or through a lazily created sequence builder.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.Assessment.AssessmentMode.Attributes;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.AnsiSql.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    /// <summary>
    /// The grammar attribute ties the node to the TBLPROPERTIES keyword, and the two interfaces let
    /// it stand as an option in both external-table and create-table statements.
    /// </summary>
    [GrammarElement("TBLPROPERTIES")]
    [Category("DDL Content")]
    public class HvTableProperties : HvCompound,  ISqlExternalTableOption, ISqlCreateTableOption
    {
        
        public readonly HvKeyword TblProperties;

        
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Lpar;

        /// <summary>
        /// The options and the commas between them live in one Sequence, so GetSlot, the serializer
        /// and Copy move them around as a single member.
        /// </summary>
        public readonly Sequence<Miberia.AnsiSql.AST.ISqlDdlOption,Miberia.AnsiSql.AST.SqlComma> Arguments;

        
        public readonly Miberia.AnsiSql.AST.SqlPunctuator Rpar;




        public const string NodeName = "TableProperties";



        /// <summary>
        /// Cached NodeFactory, created on the first read of the Factory property.
        /// </summary>
        private static NodeFactory factory;
        
        ///<summary>Gets the sequence of options of the table properties node</summary>
        /// <returns>The sequence of options</returns>
        public Sequence<Miberia.AnsiSql.AST.ISqlDdlOption,Miberia.AnsiSql.AST.SqlComma> GetOptionsList()
        {
            // Returns the stored Arguments reference itself, so the caller sees the node's own
            // sequence.
            return Arguments;
        }
        
        
        #region Constructors
        
        /// <param name="tblProperties"> It should be not null.</param>
        ///<param name="lpar"> It should be not null.</param>
        ///<param name="arguments"> It should be not null.</param>
        ///<param name="rpar"> It should be not null.</param>
        [ExcludeFromCodeCoverage]
        internal HvTableProperties(HvKeyword tblProperties, Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<Miberia.AnsiSql.AST.ISqlDdlOption,Miberia.AnsiSql.AST.SqlComma> arguments, Miberia.AnsiSql.AST.SqlPunctuator rpar) : this(MemberValidation(tblProperties, lpar, arguments, rpar) ? tblProperties : null, lpar, arguments, rpar, 0) {}

        /// <summary>
        /// Checks members in declaration order and names only the first null one; for example, if
        /// both lpar and rpar are null, the exception names "Lpar". Returning true lets it sit
        /// inside the ternary of a constructor initializer, so validation runs before the chained
        /// constructor assigns fields.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(HvKeyword tblProperties, Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<Miberia.AnsiSql.AST.ISqlDdlOption,Miberia.AnsiSql.AST.SqlComma> arguments, Miberia.AnsiSql.AST.SqlPunctuator rpar)
        {
            string argName =
                tblProperties is null ? "TblProperties" :
                lpar is null ? "Lpar" :
                arguments is null ? "Arguments" :
                rpar is null ? "Rpar" : null;
            if (argName != null)
                throw new ArgumentNullException(argName, "HvTableProperties must not contain null members.");

            return true;
        }
        
        /// <summary>
        /// The unused int only separates this overload from the validating internal one. It assigns
        /// members without checks, which is why the serializer's CreateObject calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvTableProperties(HvKeyword tblProperties, Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<Miberia.AnsiSql.AST.ISqlDdlOption,Miberia.AnsiSql.AST.SqlComma> arguments, Miberia.AnsiSql.AST.SqlPunctuator rpar, int __filler) : base(0)
        {
            this.TblProperties = tblProperties;
            this.Lpar = lpar;
            this.Arguments = arguments;
            this.Rpar = rpar;
        }

        /// <summary>
        /// Validates first, then chains to the protected location-aware constructor, whose
        /// parameter order puts the ref LocationInfo first.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal HvTableProperties(HvKeyword tblProperties, Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<Miberia.AnsiSql.AST.ISqlDdlOption,Miberia.AnsiSql.AST.SqlComma> arguments, Miberia.AnsiSql.AST.SqlPunctuator rpar, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(tblProperties, lpar, arguments, rpar) ? tblProperties : null, lpar, arguments, rpar) {}
        
        [ExcludeFromCodeCoverage]
        protected HvTableProperties(ref LocationInfo locationInfo, HvKeyword tblProperties, Miberia.AnsiSql.AST.SqlPunctuator lpar, Sequence<Miberia.AnsiSql.AST.ISqlDdlOption,Miberia.AnsiSql.AST.SqlComma> arguments, Miberia.AnsiSql.AST.SqlPunctuator rpar) : base(ref locationInfo, false)
        {
            this.TblProperties = tblProperties;
            this.Lpar = lpar;
            this.Arguments = arguments;
            this.Rpar = rpar;
        }
        
        /// <summary>
        /// Passes the error flag through to the base and leaves all four members null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected HvTableProperties(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) {}

        /// <summary>
        /// Error node built from raw text atoms; NodeFactory uses it when text cannot be parsed
        /// into this clause.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal HvTableProperties(Sequence<PlainAtom> text) : base(text) {}
        /// <summary>
        /// Error node at a source location; it always passes true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal HvTableProperties(ref LocationInfo locationInfo) : base(ref locationInfo, true) {}
        [ExcludeFromCodeCoverage]
        protected HvTableProperties(PlainAtom node) : base(node) {}
        #endregion



        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return HvConstants.TableProperties; }
        }
        
        
        /// <summary>
        /// Slot indexes follow source order: 0 keyword, 1 "(", 2 options, 3 ")". The option
        /// sequence fills the slot itself instead of going through slot.Fill. Any index outside 0–3
        /// throws, which is why this must stay in step with SlotCount.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.TblProperties);
                case 1:
                    return slot.Fill(this.Lpar);
                case 2:
                    return this.Arguments.Fill(ref slot);
                case 3:
                    return slot.Fill(this.Rpar);
            }
            throw new ArgumentException("Index out of bounds");
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 4; }
        }



        #region Factory
        [ExcludeFromCodeCoverage]
        public static new Factory<HvTableProperties, Builder> Factory
        {
            get
            {
                // Lazily creates and caches the factory on first use.
                return factory ?? (factory = new NodeFactory());
            }
        }

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<HvTableProperties, Builder>
        {
            protected override HvTableProperties CreateErrorNode(ref LocationInfo location)
            {
                return new HvTableProperties(ref location);
            }

            protected override HvTableProperties CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new HvTableProperties(text);
            }

            public override Builder CreateBuilder(HvTableProperties node)
            {
                return new Builder(node);
            }
        }

        #endregion

        /// <summary>
        /// Only the option sequence can be swapped; passing null keeps the current one, and the
        /// keyword and both parentheses are always reused. TrackCopy records the new node as a copy
        /// of this one, using the optional token source.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public HvTableProperties Copy(Sequence<ISqlDdlOption, SqlComma> arguments = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var replacer = HvEmit.Instance.CreateTableProperties(
                this.TblProperties,
                this.Lpar, (arguments ?? this.Arguments),
                this.Rpar
            );
            this.TrackCopy(replacer, trackerTokenSource);
            return replacer;
        }

        /// <summary>
        /// Applies the replacer context to every member, including the keyword and parentheses, and
        /// emits a fresh node from the results.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return HvEmit.Instance.CreateTableProperties(
                ctx.Apply(this.TblProperties),
                ctx.Apply(this.Lpar),
                ctx.Apply(this.Arguments),
                ctx.Apply(this.Rpar)
            );
        }

        #region Serializer
        /// <summary>
        /// Serializer that enables HvTableProperties nodes to be serialized by the framework.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : Compound.CompoundSerializer<HvTableProperties>
        {
            /// <summary>
            /// The serialization framework identifies this node type by this fixed key.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

            /// <summary>
            /// The write order must match the read order in CreateObject, or members would be cast
            /// to the wrong types on read.
            /// </summary>
            protected override void WriteChildren(HvTableProperties node, SerializerContext ctx)
            {
                ctx.Write(node.TblProperties);
                ctx.Write(node.Lpar);
                node.Arguments.Serialize(ctx);
                ctx.Write(node.Rpar);
            }

            /// <summary>
            /// Uses the filler constructor, so members read back are not checked for null.
            /// </summary>
            protected override HvTableProperties CreateObject(SerializerContext ctx)
            {
                return new HvTableProperties(
                    (HvKeyword)ctx.Read(),
                    (SqlPunctuator)ctx.Read(),
                    Sequence<ISqlDdlOption, SqlComma>.Read(ctx),
                    (SqlPunctuator)ctx.Read(),
                    0);
            }
        }

        private const long uniqueKey = 639276723729555972L;
        #endregion


        /// <summary>
        /// [WARNING] This class is a BUILDER OBJECT; therefore the syntax built node is freezable.
        /// It means that it is NOT inmutable, but it ensures that the node will be not traversable after calling the Build method.
        /// Also the object will not support recyling. Know that the underlying API does not guarantee the object will not be just collected.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<HvTableProperties>
        {
            /// <summary>
            /// Holds the replacement sequence. argumentsBuilder, when present, takes precedence
            /// over it in BuildImpl.
            /// </summary>
            Sequence<ISqlDdlOption, SqlComma> arguments = null;
            SequenceBuilder<ISqlDdlOption, SqlComma> argumentsBuilder = null;

            public Builder(HvTableProperties origin = null) : base(origin)
            {
                if (origin != null)
                {
                    arguments = origin.Arguments;
                }
            }
            
            public override int TypeId
            {
                get { return HvConstants.TableProperties; }
            }

            public SequenceBuilder<ISqlDdlOption, SqlComma> ArgumentsBuilder
            {
                get
                {
                    // The sequence builder starts from whatever arguments holds at the moment of
                    // first access.
                    return this.argumentsBuilder ?? (this.argumentsBuilder = this.CreateSequenceBuilder(this.arguments));
                }
            }
            public Sequence<ISqlDdlOption, SqlComma> Arguments
            {
                get
                {
                    return this.arguments;
                }

                set
                {
                    // Setting a sequence drops any existing sequence builder, so edits made
                    // through a previously fetched ArgumentsBuilder are ignored by BuildImpl. The
                    // next read of ArgumentsBuilder starts from the new value.
                    this.arguments = value;
                    this.SetModified();
                    this.argumentsBuilder = null;
                }
            }
            
            
            /// <summary>
            /// With an origin node, it copies that node; if both the sequence builder and arguments
            /// are null, Copy keeps the origin's options. Without an origin, it emits a new node
            /// carrying the builder's comments, and any ArgumentNullException is rethrown as a
            /// missing-member exception.
            /// </summary>
            protected override HvTableProperties BuildImpl()
            {
                if (Origin != null)
                    return Origin.Copy(
                        arguments: (argumentsBuilder?.Build()) ?? arguments,
                        trackerTokenSource: this.CopyTrackerToken
                    );

                try
                {
                    return HvEmit.Instance.TableProperties(
                        arguments: (argumentsBuilder?.Build()) ?? arguments,
                        comments: Comments
                    );
                }
                catch (ArgumentNullException nulex) { throw GetMissingMemberException(nulex); }
            }
        }
    }
}

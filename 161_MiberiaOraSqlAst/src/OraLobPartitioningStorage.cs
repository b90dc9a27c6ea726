/*
 * Defines the Oracle SQL syntax-tree clause with eight children in a fixed order: the Lob keyword,
 * Lpar, LobItemName, Rpar, the Store keyword, Aas, and two optional members, SecureOrBasicFile and
 * PartTwo. Internal constructors check the six required children and then chain to protected ones
 * that assign all eight readonly fields, while other constructors create error nodes. GetSlot, the
 * Serializer and Replace all visit the children in that same order. Copy and the Builder let only
 * LobItemName, SecureOrBasicFile and PartTwo vary. Several members use new to hide same-named
 * members inherited from OraClause.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    /// <content>
    /// Node of type 'OraLobPartitioningStorage'.
    /// </content>
    public class OraLobPartitioningStorage : OraClause
    {

        /// <summary>
        /// MemberValidation runs inside the initializer and either throws or returns true, so lob
        /// is always forwarded unchanged. A missing required child therefore fails before any field
        /// is assigned.
        /// </summary>
        internal OraLobPartitioningStorage(OraKeyword lob, SqlPunctuator lpar, SqlName lobItemName, SqlPunctuator rpar, OraKeyword store, SqlKeyword aas, Zenletia.Common.AST.Option<OraSecureBasicFileKeyword> secureOrBasicFile, Zenletia.Common.AST.Option<OraLobPartitioningStoragePart> partTwo) : this(MemberValidation(lob, lpar, lobItemName, rpar, store, aas) ? lob : null, lpar, lobItemName, rpar, store, aas, secureOrBasicFile, partTwo, 0)
        {
        }
        
        /// <summary>
        /// Checks the six required members in declaration order and reports only the first null
        /// one. For example, if both Lpar and Store are null, the exception names Lpar. The two
        /// Option members are never checked.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(OraKeyword lob, SqlPunctuator lpar, SqlName lobItemName, SqlPunctuator rpar, OraKeyword store, SqlKeyword aas)
        {
            string invalid = null;
            if (lob == null) invalid = "Lob";
            else if (lpar == null) invalid = "Lpar";
            else if (lobItemName == null) invalid = "LobItemName";
            else if (rpar == null) invalid = "Rpar";
            else if (store == null) invalid = "Store";
            else if (aas == null) invalid = "Aas";
            if (invalid != null) throw new ArgumentNullException(invalid, "OraLobPartitioningStorage must not contain null members.");
            return true;
        }

        /// <summary>
        /// Assigns all eight children with no validation. The unused int only separates this
        /// overload, and the Serializer's CreateObject calls it with 0.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraLobPartitioningStorage(OraKeyword lob, SqlPunctuator lpar, SqlName lobItemName, SqlPunctuator rpar, OraKeyword store, SqlKeyword aas, Zenletia.Common.AST.Option<OraSecureBasicFileKeyword> secureOrBasicFile, Zenletia.Common.AST.Option<OraLobPartitioningStoragePart> partTwo, int __filler) :    base(0)
        {
            this.Lob = lob;
            this.Lpar = lpar;
            this.LobItemName = lobItemName;
            this.Rpar = rpar;
            this.Store = store;
            this.Aas = aas;
            this.SecureOrBasicFile = secureOrBasicFile;
            this.PartTwo = partTwo;
        }

        #region Known children

        /// <summary>
        /// Contains the descendants that could be externally referenced.
        /// </summary>
        public readonly OraKeyword Lob;
        /// <summary>
        /// Contains the descendants that could be externally referenced.
        /// </summary>
        public readonly SqlPunctuator Lpar;
        /// <summary>
        /// Contains the descendants that could be externally referenced.
        /// </summary>
        public readonly SqlName LobItemName;
        /// <summary>
        /// Contains the descendants that could be externally referenced.
        /// </summary>
        public readonly SqlPunctuator Rpar;
        /// <summary>
        /// Contains the descendants that could be externally referenced.
        /// </summary>
        public readonly OraKeyword Store;
        /// <summary>
        /// Contains the descendants that could be externally referenced.
        /// </summary>
        public readonly SqlKeyword Aas;
        /// <summary>
        /// Contains the descendants that could be externally referenced.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<OraSecureBasicFileKeyword> SecureOrBasicFile;
        /// <summary>
        /// Contains the descendants that could be externally referenced.
        /// </summary>
        public readonly Zenletia.Common.AST.Option<OraLobPartitioningStoragePart> PartTwo;
        #endregion
        //--------------------
        // Constructor part
        //--------------------
        [ExcludeFromCodeCoverage]
        internal OraLobPartitioningStorage(OraKeyword lob, SqlPunctuator lpar, SqlName lobItemName, SqlPunctuator rpar, OraKeyword store, SqlKeyword aas, Zenletia.Common.AST.Option<OraSecureBasicFileKeyword> secureOrBasicFile, Zenletia.Common.AST.Option<OraLobPartitioningStoragePart> partTwo, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(lob, lpar, lobItemName, rpar, store, aas) ? lob : null, lpar, lobItemName, rpar, store, aas, secureOrBasicFile, partTwo)
        {
        }

        /// <summary>
        /// Behaves like the filler constructor but also records the location. False is the same
        /// argument the isError constructor forwards, so the node is not an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraLobPartitioningStorage(ref LocationInfo locationInfo, OraKeyword lob, SqlPunctuator lpar, SqlName lobItemName, SqlPunctuator rpar, OraKeyword store, SqlKeyword aas, Zenletia.Common.AST.Option<OraSecureBasicFileKeyword> secureOrBasicFile, Zenletia.Common.AST.Option<OraLobPartitioningStoragePart> partTwo) : base(ref locationInfo, false)
        {
            this.Lob = lob;
            this.Lpar = lpar;
            this.LobItemName = lobItemName;
            this.Rpar = rpar;
            this.Store = store;
            this.Aas = aas;
            this.SecureOrBasicFile = secureOrBasicFile;
            this.PartTwo = partTwo;
        }

        /// <summary>
        /// Lets derived types choose the error flag themselves. No child is assigned.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraLobPartitioningStorage(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// Error node built from raw text. The reference-type children are never assigned and stay
        /// null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal OraLobPartitioningStorage(Zenletia.Common.AST.Sequence<PlainAtom> text) : base(text)
        {
        }

        [ExcludeFromCodeCoverage]
        protected internal OraLobPartitioningStorage(ref LocationInfo locationInfo) : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected OraLobPartitioningStorage(PlainAtom node) : base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.LobPartitioningStorage; } }

        /// <summary>
        /// Index order follows the field order: 0 is Lob, 5 is Aas, 6 is SecureOrBasicFile and 7 is
        /// PartTwo. Any index outside 0 to 7 throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                    return slot.Fill(this.Lob);
                case 1:
                    return slot.Fill(this.Lpar);
                case 2:
                    return slot.Fill(this.LobItemName);
                case 3:
                    return slot.Fill(this.Rpar);
                case 4:
                    return slot.Fill(this.Store);
                case 5:
                    return slot.Fill(this.Aas);
                // The optional members call their own Fill with the slot instead of slot.Fill. How
                // an absent value fills the slot is therefore decided by Option, not by this
                // switch.
                case 6:
                    return this.SecureOrBasicFile.Fill(ref slot);
                case 7:
                    return this.PartTwo.Fill(ref slot);
                default:
                    throw new ArgumentException("Index out of bounds");
            }
        }

        /// <summary>
        /// Must match the eight cases, 0 to 7, in GetSlot.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 8; } }

        //--------------------
        // Node fatory part
        //--------------------
        [ExcludeFromCodeCoverage]
        public static new Factory<OraLobPartitioningStorage, OraLobPartitioningStorage.Builder> Factory
        {
            get
            {
                // Created on first access. The property is declared new, so it hides the Factory
                // that OraClause defines.
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        
        /// <summary>
        /// A null lobItemName keeps the current name. The option parameters are nullable, so null
        /// means keep the current value, while any Option that is passed, even one holding no
        /// value, replaces it. Lob, Lpar, Rpar, Store and Aas are always reused from this node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraLobPartitioningStorage Copy(SqlName lobItemName = null, Option<OraSecureBasicFileKeyword>? secureOrBasicFile = null, Option<OraLobPartitioningStoragePart>? partTwo = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = OraEmit.Instance.CreateLobPartitioningStorage(this.Lob, this.Lpar, lobItemName ?? this.LobItemName, this.Rpar, this.Store, this.Aas, secureOrBasicFile.HasValue ? secureOrBasicFile.Value : this.SecureOrBasicFile, partTwo.HasValue ? partTwo.Value : this.PartTwo);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // Applies ctx to every child, including the keywords and punctuators, and builds a new
            // node from the results. This node is left unchanged.
            return OraEmit.Instance.CreateLobPartitioningStorage(ctx.Apply<OraKeyword>(this.Lob), ctx.Apply<SqlPunctuator>(this.Lpar), ctx.Apply<SqlName>(this.LobItemName), ctx.Apply<SqlPunctuator>(this.Rpar), ctx.Apply<OraKeyword>(this.Store), ctx.Apply<SqlKeyword>(this.Aas), ctx.Apply<OraSecureBasicFileKeyword>(this.SecureOrBasicFile), ctx.Apply<OraLobPartitioningStoragePart>(this.PartTwo));
        }

        //--------------------
        // Node factory part
        //--------------------

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraLobPartitioningStorage, OraLobPartitioningStorage.Builder>
        {
            /// <summary>
            /// Error hooks used by the generic factory. Both go to constructors that assign no
            /// children.
            /// </summary>
            protected override OraLobPartitioningStorage CreateErrorNode(ref LocationInfo location)
            {
                return new OraLobPartitioningStorage(ref location);
            }
    
            protected override OraLobPartitioningStorage CreateErrorNode(Zenletia.Common.AST.Sequence<PlainAtom> text)
            {
                return new OraLobPartitioningStorage(text);
            }

            public override OraLobPartitioningStorage.Builder CreateBuilder(OraLobPartitioningStorage node)
            {
                return new OraLobPartitioningStorage.Builder(node);
            }
        }
        
        // Node identification constants
        public new const string NodeName = "LobPartitioningStorage";
        /// <summary>
        /// A single instance is shared by all nodes of this type, and Factory fills it on first
        /// use.
        /// </summary>
        private static NodeFactory factory;
        /// <summary>
        /// Declared new, so it hides the uniqueKey of the base class. The Serializer returns it as
        /// its Key.
        /// </summary>
        private new const long uniqueKey = 639276723778604197L;

        //--------------------
        // Serializer part
        //--------------------

        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal new class Serializer : CompoundSerializer<OraLobPartitioningStorage>
        {

            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }

            /// <summary>
            /// The six required children go through ctx.Write and the two options serialize
            /// themselves. CreateObject must read them back in this exact order.
            /// </summary>
            protected override void WriteChildren(OraLobPartitioningStorage node, SerializerContext ctx)
            {
                ctx.Write(node.Lob);
                ctx.Write(node.Lpar);
                ctx.Write(node.LobItemName);
                ctx.Write(node.Rpar);
                ctx.Write(node.Store);
                ctx.Write(node.Aas);
                node.SecureOrBasicFile.Serialize(ctx);
                node.PartTwo.Serialize(ctx);
            }
    
            protected override OraLobPartitioningStorage CreateObject(SerializerContext ctx)
            {
                // Each cast assumes the order written by WriteChildren. Passing 0 selects the
                // constructor that skips MemberValidation.
                return new OraLobPartitioningStorage((OraKeyword)ctx.Read(), (SqlPunctuator)ctx.Read(), (SqlName)ctx.Read(), (SqlPunctuator)ctx.Read(), (OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Zenletia.Common.AST.Option<OraSecureBasicFileKeyword>.Read(ctx), Zenletia.Common.AST.Option<OraLobPartitioningStoragePart>.Read(ctx), 0);
            }
        }

        //--------------------
        // Builder part
        //--------------------

        /// <content>
        /// Node builder of type 'OraLobPartitioningStorage'.
        /// </content>
        [ExcludeFromCodeCoverage]
        public new class Builder : Zenletia.Common.AST.CompoundBuilder<OraLobPartitioningStorage>
        {

            /// <summary>
            /// The builder holds only the three members that can vary. Lob, Lpar, Rpar, Store and
            /// Aas have no state here.
            /// </summary>
            private Zenletia.Common.AST.BaseBuilder.Member<SqlName> lobItemName;
            /// <summary>
            /// A plain field, unlike the two Member slots, so no nested builder can be attached to
            /// it.
            /// </summary>
            private OraSecureBasicFileKeyword secureOrBasicFile;
            private Zenletia.Common.AST.BaseBuilder.Member<OraLobPartitioningStoragePart> partTwo;

            /// <summary>
            /// The name is always copied from the origin, but each optional member is copied only
            /// when it has a value. Otherwise that field keeps its default.
            /// </summary>
            public Builder(OraLobPartitioningStorage origin = null) : base(origin)
            {
                if (origin != null)
                {
                    this.lobItemName.Value = origin.LobItemName;
                    if (origin.SecureOrBasicFile.HasValue)
                    {
                        this.secureOrBasicFile = origin.SecureOrBasicFile.Value;
                    }
                    if (origin.PartTwo.HasValue)
                    {
                        this.partTwo.Value = origin.PartTwo.Value;
                    }
                }
            }

            #region Node properties

            public override int TypeId { get { return OraConstants.LobPartitioningStorage; } }

            public SqlName LobItemName
            {
                get
                {
                    return this.lobItemName.Value;
                }
                set
                {
                    // Null is rejected with ArgumentNullException. To supply the name through a
                    // nested builder instead, use SetLobItemNameBuilder.
                    this.lobItemName.SetValue(value ?? throw new ArgumentNullException("value", "LobItemName value can't be null."), this);
                }
            }
            
            public TBuilder GetLobItemNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                // Passes the member slot by ref, so GetBuilder works on the builder's own field
                // and not on a copy of it.
                return GetBuilder(factory, ref this.lobItemName);
            }

            public void SetLobItemNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
            {
                this.lobItemName.SetBuilder(builder, this);
            }

            /// <summary>
            /// The static lambda returns a ref to the field of whichever builder it is given. The
            /// proxy therefore reads and writes this builder's slot without capturing any state.
            /// </summary>
            public MemberProxy<SqlName> GetLobItemNameSlot() => CreateMemberProxy(this, static bld => ref bld.lobItemName);

            public OraSecureBasicFileKeyword SecureOrBasicFile
            {
                get
                {
                    return this.secureOrBasicFile;
                }
                set
                {
                    this.secureOrBasicFile = value;
                    // This setter marks the builder modified itself and accepts null.
                    this.SetModified();
                }
            }

            public OraLobPartitioningStoragePart PartTwo
            {
                get
                {
                    return this.partTwo.Value;
                }
                set
                {
                    // Unlike LobItemName, null is accepted here because PartTwo is optional.
                    this.partTwo.SetValue(value, this);
                }
            }
            
            public TBuilder GetPartTwoBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : OraLobPartitioningStoragePart
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref this.partTwo);
            }

            public void SetPartTwoBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : OraLobPartitioningStoragePart
            {
                this.partTwo.SetBuilder(builder, this);
            }

            public MemberProxy<OraLobPartitioningStoragePart> GetPartTwoSlot() => CreateMemberProxy(this, static bld => ref bld.partTwo);

            #endregion
            //--------------------
            // Builder part
            //--------------------

            protected override OraLobPartitioningStorage BuildImpl()
            {
                if (this.Origin != null)
                {
                    // Copy reuses the origin's keywords and punctuators. For PartTwo, a nested
                    // builder's result is preferred over the stored value, and the outcome is
                    // wrapped with Option.New to fit Copy's parameter.
                    return this.Origin.Copy(this.lobItemName.GetValue(), this.secureOrBasicFile, Zenletia.Common.AST.Option.New<OraLobPartitioningStoragePart>(this.partTwo.Builder?.Build() ?? this.partTwo.Value), this.CopyTrackerToken);
                }
                
                try
                {
                    // A new node receives only the three variable members and the builder's
                    // Comments. An ArgumentNullException raised during creation becomes the
                    // missing-member exception below.
                    return OraEmit.Instance.LobPartitioningStorage(this.lobItemName.GetValue(), this.secureOrBasicFile, this.partTwo.Builder?.Build() ?? this.partTwo.Value, this.Comments);
                }
                catch (ArgumentNullException error)
                {
                    throw this.GetMissingMemberException(error);
                }
            }
        }



    }
}

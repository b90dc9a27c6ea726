/*
 * Represents a MAP data type as a syntax-tree node with four readonly children: the MAP keyword,
 * the punctuators Ltype and Rtype, and a comma-separated sequence of data types between them.
 * Nodes are made by the validating internal constructors, by the nested Builder, by Copy and
 * Replace (both through VtEmit.Instance), or by the Serializer, which reads children in the same
 * order it writes them. Generic tree code reaches the children through SlotCount and GetSlot, in
 * the order Map, Ltype, KeyValue, Rtype. The nested NodeFactory builds error nodes through
 * constructors that set no members.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using AstType = System.Int32;
using AstText = Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom>;
using AstLocation = Zenletia.Common.AST.LocationInfo;
using MissingSlot = Zenletia.Common.AST.Atom;
using AstAttributes = System.Collections.Immutable.ImmutableDictionary<System.String, System.Object>;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common;
namespace Miberia.Vt.Sql.Ast
{
    using Contracts = System.Diagnostics.Contracts;
    
    
    /// <summary>MapType := "MAP" "(" SqlDataType "," SqlDataType ")" .</summary>
    public  class VtMapType
        : SqlDataType
    {
        
        /// <summary>Represents the <c>VtMapType.Map</c> member.</summary>
        public readonly  SqlKeyword Map;
        /// <summary>Represents the <c>VtMapType.Ltype</c> member.</summary>
        public readonly  SqlPunctuator Ltype;
        /// <summary>Represents the <c>VtMapType.KeyValue</c> member.</summary>
        public readonly  Sequence<SqlDataType, SqlComma> KeyValue;
        /// <summary>Represents the <c>VtMapType.Rtype</c> member.</summary>
        public readonly  SqlPunctuator Rtype;
        
        /// <summary>The node name string returned by <see cref = "GetName"/>.</summary>
        /// <remarks>This constant exits in every node class.</remarks>
        public const string NodeName = "MapType";
        
        /// <summary>
        /// The static constructor fills this from VtLanguageServices.InitToken, and every instance
        /// constructor asserts that the copied value is null.
        /// </summary>
        private static readonly Nil InitToken;
        /// <summary>
        /// Cache for the Factory property, created on first read.
        /// </summary>
        private static NodeFactory factory;
        
        /// <summary>
        /// The result is the fixed text "MAP" for every format.
        /// </summary>
        public override string GetName(NameFormat format)
        {
            return "MAP";
        }
        
        /// <summary>
        /// Validation runs inside the constructor initializer, so a null member throws before the
        /// base constructor runs. The conditional always yields map, because MemberValidation
        /// either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal VtMapType(SqlKeyword map, SqlPunctuator ltype, Sequence<SqlDataType, SqlComma> keyValue, SqlPunctuator rtype)
            : this(VtMapType.MemberValidation(map, ltype, keyValue, rtype) ? (map) : (null), ltype, keyValue, rtype, 0)
        {
        }
        
        /// <summary>
        /// Members are checked in declared order, and only the first null one is reported.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private static bool MemberValidation(SqlKeyword map, SqlPunctuator ltype, Sequence<SqlDataType, SqlComma> keyValue, SqlPunctuator rtype)
        {
            // For example, with map set and ltype null, the exception's parameter name is "Ltype"
            // and rtype is never checked.
            string __memberName = ((map == null)) ? ("Map") : (((ltype == null)) ? ("Ltype") : (((keyValue == null)) ? ("KeyValue") : (((rtype == null)) ? ("Rtype") : (null))));
            if ((__memberName != null))
            {
                throw new System.ArgumentNullException(__memberName, ("VtMapType must not contain null members."));
            }
            return true;
        }

        
        /// <summary>
        /// This overload takes the same four members as the validating one, so the extra int is
        /// what tells them apart. It does no null checks; the Serializer calls it directly.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected VtMapType(SqlKeyword map, SqlPunctuator ltype, Sequence<SqlDataType, SqlComma> keyValue, SqlPunctuator rtype, int __filler)
            : base(0)
        {
            Contracts.Contract.Assert((VtMapType.InitToken == null));
            this.Map = map;
            this.Ltype = ltype;
            this.KeyValue = keyValue;
            this.Rtype = rtype;
        }
        
        /// <summary>
        /// This is the validating path for nodes that carry a source location. It checks the
        /// members the same way and passes the location to the base through the protected overload.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        internal VtMapType(SqlKeyword map, SqlPunctuator ltype, Sequence<SqlDataType, SqlComma> keyValue, SqlPunctuator rtype, ref AstLocation locationInfo)
            : this(ref locationInfo, ( VtMapType.MemberValidation(map, ltype, keyValue, rtype))? (map) : (null), ltype, keyValue, rtype)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected VtMapType(ref AstLocation locationInfo, SqlKeyword map, SqlPunctuator ltype, Sequence<SqlDataType, SqlComma> keyValue, SqlPunctuator rtype)
            : base(ref locationInfo, false)
        {
            Contracts.Contract.Assert((VtMapType.InitToken == null));
            this.Map = map;
            this.Ltype = ltype;
            this.KeyValue = keyValue;
            this.Rtype = rtype;
        }
        
        /// <summary>
        /// The caller chooses the error flag; no members are assigned, so all four stay null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected VtMapType(ref AstLocation locationInfo, Boolean isError)
            : base(ref locationInfo, isError)
        {
            Contracts.Contract.Assert((VtMapType.InitToken == null));
        }
        
        /// <summary>
        /// This builds an error node from raw text, used by NodeFactory; its members stay null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal VtMapType(AstText text)
            : base(text)
        {
            Contracts.Contract.Assert((VtMapType.InitToken == null));
        }
        
        /// <summary>
        /// This builds an error node at a location: the base receives isError true and the members
        /// stay null.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected internal VtMapType(ref AstLocation locationInfo)
            : base(ref locationInfo, true)
        {
            Contracts.Contract.Assert((VtMapType.InitToken == null));
        }
        
        [ExcludeFromCodeCoverage()]
        protected VtMapType(PlainAtom node)
            : base(node)
        {
            Contracts.Contract.Assert((VtMapType.InitToken == null));
        }
        
        [ExcludeFromCodeCoverage()]
        protected override AstType AstType
        {
            get
            {
                return VtConstants.MapType;
            }
        }
        
        /// <summary>
        /// Indexes 0 to 3 match SlotCount; any other index throws ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        protected override AstType GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0:
                {
                    return slot.Fill(this.Map);
                }
                case 1:
                {
                    return slot.Fill(this.Ltype);
                }
                case 2:
                {
                    // The sequence fills the slot itself instead of being passed to slot.Fill like
                    // the single-token members.
                    return this.KeyValue.Fill(ref slot);
                }
                case 3:
                {
                    return slot.Fill(this.Rtype);
                }
                default:
                {
                    throw new System.ArgumentException(("Index out of bounds"));
                }
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int SlotCount
        {
            get
            {
                return 4;
            }
        }
        
        /// <summary>
        /// The first read creates a NodeFactory, and later reads return the cached one.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public static Factory<VtMapType, Builder> Factory
        {
            get
            {
                return factory ?? (factory = new NodeFactory());
            }
        }
        
        /// <summary>
        /// Only the sequence can be swapped. Map, Ltype and Rtype are reused, and a null keyValue
        /// keeps the current sequence, so this cannot clear it.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        public VtMapType Copy(Sequence<SqlDataType, SqlComma> keyValue = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var result = VtEmit.Instance.CreateMapType(this.Map, this.Ltype, ((keyValue != null)? (keyValue) : (this.KeyValue)), this.Rtype);
            this.TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [ExcludeFromCodeCoverage()]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The context is applied to each child in slot order, and a new node is built from the
            // results.
            return VtEmit.Instance.CreateMapType(ctx.Apply(this.Map), ctx.Apply(this.Ltype), ctx.Apply(this.KeyValue), ctx.Apply(this.Rtype));
        }
        
        [ExcludeFromCodeCoverage()]
        public override LanguageServices Services
        {
            get
            {
                return VtLanguageServices.Instance;
            }
        }
        
        /// <summary>
        /// Reading the other class's static field here makes sure that class is initialized before
        /// any node of this type is built.
        /// </summary>
        static VtMapType()
        {
            VtMapType.InitToken =  VtLanguageServices.InitToken;
        }
        
        /// <summary>
        /// Gives the shared factory machinery the error-node constructors and a Builder seeded from
        /// an existing node.
        /// </summary>
        [ExcludeFromCodeCoverage()]
        private class NodeFactory
                : Factory<VtMapType, Builder>
        {
            protected override VtMapType CreateErrorNode(ref AstLocation location)
            {
                return new VtMapType(ref location);
            }
            
            protected override VtMapType CreateErrorNode(AstText text)
            {
                return new VtMapType(text);
            }
            
            public override Builder CreateBuilder(VtMapType node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage()]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer
                : CompoundSerializer<VtMapType>
        {
            
            /// <summary>
            /// This key identifies the serializer for this node type; the number is used as it
            /// stands.
            /// </summary>
            public override long Key
            {
                get
                {
                    return VtMapType.uniqueKey;
                }
            }
            
            /// <summary>
            /// The write order must match the read order in CreateObject, or the children would be
            /// cast to the wrong types.
            /// </summary>
            protected override void WriteChildren(VtMapType node, SerializerContext ctx)
            {
                ctx.Write(node.Map);
                ctx.Write(node.Ltype);
                node.KeyValue.Serialize(ctx);
                ctx.Write(node.Rtype);
            }
            
            /// <summary>
            /// This uses the non-validating constructor, so the children are taken exactly as read.
            /// </summary>
            protected override VtMapType CreateObject(SerializerContext ctx)
            {
                return new VtMapType(((SqlKeyword)(ctx.Read())), ((SqlPunctuator)(ctx.Read())), Sequence<SqlDataType, SqlComma>.Read(ctx), ((SqlPunctuator)(ctx.Read())), /*legacy filler:*/0);
            }
        }
        
        private const long uniqueKey = 639276723730654173;
        
        [ExcludeFromCodeCoverage()]
        public class Builder
                : CompoundBuilder<VtMapType>
        {
            /// <summary>
            /// keyValue holds the sequence as set, and keyValueBuilder holds pending edits; when
            /// the builder exists, BuildImpl prefers it.
            /// </summary>
            private Sequence<SqlDataType, SqlComma> keyValue;
            private SequenceBuilder<SqlDataType, SqlComma> keyValueBuilder;
            
            public Builder(VtMapType origin = null)
                : base(origin)
            {
                if ((origin != null))
                {
                    this.keyValue = origin.KeyValue;
                }
            }
            
            public override AstType TypeId
            {
                get
                {
                    return VtConstants.MapType;
                }
            }
            
            /// <summary>
            /// Created on first access and seeded from the current keyValue.
            /// </summary>
            public SequenceBuilder<SqlDataType, SqlComma> KeyValueBuilder
            {
                get
                {
                    return keyValueBuilder ?? (keyValueBuilder = this.CreateSequenceBuilder<SqlDataType, SqlComma>(keyValue));
                }
                
            }
            
            public Sequence<SqlDataType, SqlComma> KeyValue
            {
                get
                {
                    return keyValue;
                }
                // The cached builder is dropped so that the sequence just set is not overridden by
                // earlier edits.
                set
                {
                    this.keyValue = value;
                    this.SetModified();
                    this.keyValueBuilder = null;
                }
            }
            
            /// <summary>
            /// With an origin, the result is a Copy that carries the copy tracker token. Without
            /// one, VtEmit creates a new node with the builder's comments.
            /// </summary>
            protected override VtMapType BuildImpl()
            {
                if ((this.Origin != null))
                {
                    return this.Origin.Copy(keyValueBuilder?.Build() ?? this.keyValue, this.CopyTrackerToken);
                }
                try
                {
                    return VtEmit.Instance.MapType(keyValueBuilder?.Build() ?? this.keyValue, this.Comments);
                }
                catch (ArgumentNullException ex)
                {
                    // A null argument from VtEmit is turned into the builder's missing-member
                    // exception.
                    throw this.GetMissingMemberException(ex);
                }
            }
        }
    }
}

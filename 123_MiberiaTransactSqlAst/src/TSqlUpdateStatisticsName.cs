/*
 * Represents a syntax-tree node with one child, a SqlName, and supplies what the tree framework
 * needs for it: null-checked construction, positional slot access, copying, replacement,
 * serialization and a mutable builder. Creation from code goes through the internal constructors.
 * They validate the name and then chain to protected constructors that only assign it. The
 * serializer calls the assigning constructor directly. Copy and the builder make new nodes through
 * TSqlEmit.Instance rather than a constructor, and Copy records each new node with TrackCopy.
 * Error nodes never have their Name assigned.
 */
using System;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;

using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlUpdateStatisticsName : TSqlUpdateStatisticsAfterName
    {
        /// <summary>
        /// Stays null on error nodes, because the error, text and atom constructors never assign
        /// it.
        /// </summary>
        public readonly SqlName Name;
        
        public const string NodeName = "UpdateStatisticsName";
        
        /// <summary>
        /// Validation runs inside the chained-constructor argument because C# offers no other place
        /// to run code before the this(...) call. The ternary always yields name, since
        /// MemberValidation either returns true or throws.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal TSqlUpdateStatisticsName(SqlName name) :
            this(MemberValidation(name) ? name : null, 0)
        {
        }
        
        /// <summary>
        /// Throws ArgumentNullException with parameter name "Name" when name is null, and otherwise
        /// returns true.
        /// </summary>
        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SqlName name)
        {
            var missingMember = (name == null) ?
                "Name" : null;
            if (missingMember != null)
                throw new ArgumentNullException(missingMember, "TSqlUpdateStatisticsName must not contain null members.");
            return true;
        }
        

        /// <summary>
        /// The unused int only separates this assigning, non-validating overload from the internal
        /// validating one. The serializer calls it directly, so deserialized nodes skip the null
        /// check.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsName(SqlName name, int __filler) :
            base(0)
        {
            Name = name;
        }
        
        [ExcludeFromCodeCoverage]
        internal TSqlUpdateStatisticsName(SqlName name, ref LocationInfo locationInfo) :
            this(ref locationInfo, MemberValidation(name) ? name : null)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsName(ref LocationInfo locationInfo, SqlName name) :
            base(ref locationInfo, false)
        {
            Name = name;
        }

        /// <summary>
        /// Leaves Name unset and lets the caller decide whether the node is flagged as an error.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsName(ref LocationInfo locationInfo, bool isError) :
            base(ref locationInfo, isError)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected internal TSqlUpdateStatisticsName(Sequence<PlainAtom> text) :
            base(text)
        {
        }
        
        /// <summary>
        /// Error-node constructor: it passes isError true and leaves Name null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal TSqlUpdateStatisticsName(ref LocationInfo locationInfo) :
            base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected TSqlUpdateStatisticsName(PlainAtom node) :
            base(node)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TSqlConstants.UpdateStatisticsName; }
        }

        /// <summary>
        /// Index 0 is the only slot and returns the Name child. Any other index throws, which
        /// matches a SlotCount of 1.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            switch (index)
            {
                case 0: return slot.Fill(Name);
                default: throw new ArgumentException("Index out of bounds");
            }
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount
        {
            get { return 1; }
        }

        /// <summary>
        /// Creates error nodes from a location or from raw text, and builders seeded from an
        /// existing node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private class NodeFactory :
            Factory<TSqlUpdateStatisticsName, TSqlUpdateStatisticsName.Builder>
        {
            protected override TSqlUpdateStatisticsName CreateErrorNode(ref LocationInfo location)
            {
                return new TSqlUpdateStatisticsName(ref location);
            }
            protected override TSqlUpdateStatisticsName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new TSqlUpdateStatisticsName(text);
            }
            public override Builder CreateBuilder(TSqlUpdateStatisticsName node)
            {
                return new Builder(node);
            }
        }
        
        /// <summary>
        /// Filled on the first read of Factory and reused afterwards.
        /// </summary>
        static NodeFactory factory = null;

        [ExcludeFromCodeCoverage]
        public static Factory<TSqlUpdateStatisticsName, TSqlUpdateStatisticsName.Builder> Factory
        {
            get { return factory ?? (factory = new NodeFactory()); }
        }
        
        
        /// <summary>
        /// A null name argument means keep the current Name, so Copy cannot clear it. The copy
        /// comes from TSqlEmit.Instance and is then passed, with the token source, to TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public TSqlUpdateStatisticsName Copy(
            SqlName name = null,
            ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = TSqlEmit.Instance.CreateUpdateStatisticsName(
                name ?? this.Name);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }
           
          /// <summary>
          /// Emits a new node whose Name is whatever the replacer context maps the current Name to.
          /// </summary>
          [ExcludeFromCodeCoverage]
          protected override Compound Replace(ReplacerContext ctx)
          {
            return TSqlEmit.Instance.CreateUpdateStatisticsName(
                ctx.Apply(Name)
            );
          }
        
        /// <summary>
        /// Serialization key that Serializer.Key reports for this node type.
        /// </summary>
        private const long uniqueKey = 639276723842670322L;

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<TSqlUpdateStatisticsName>
        {
          public override long Key { get { return uniqueKey; } }
          
          /// <summary>
          /// The write order must match the read order in CreateObject; here that is the single
          /// child, Name.
          /// </summary>
          protected override void WriteChildren(
              TSqlUpdateStatisticsName node,
              Zenletia.Common.Serialization.SerializerContext ctx)
          {
              ctx.Write(node.Name);
          }
          
          protected override TSqlUpdateStatisticsName CreateObject(
              Zenletia.Common.Serialization.SerializerContext ctx)
          {
              return new TSqlUpdateStatisticsName(
                      (SqlName)ctx.Read(), 0);
          }
        }


        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<TSqlUpdateStatisticsName>
        {
            /// <summary>
            /// A builder seeded from an existing node starts with that node's Name, so a build with
            /// no changes keeps it.
            /// </summary>
            public Builder(TSqlUpdateStatisticsName origin = null)
                : base(origin)
            {
                if (origin != null)
                {
                    name.Value = origin.Name;
                }
            }

            Member<SqlName> name;

            public override int TypeId
            {
                get { return TSqlConstants.UpdateStatisticsName; }
            }

            public SqlName Name
            {
                get
                {
                    return name.Value;
                }
                // Rejects null before storing, so a builder's name can be missing only if it was
                // never given one.
                set
                {
                    if (value == null)
                        throw new ArgumentNullException("value", "Name value can't be null.");
                    name.SetValue(value, this);
                }
            }

            public TBuilder GetNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
                where TNode : SqlName
                where TBuilder : BaseBuilder, IAstBuilder<TNode>
            {
                return GetBuilder(factory, ref name);
            }
            
            public void SetNameBuilder<TNode>(IAstBuilder<TNode> builder)
                where TNode : SqlName
            {
                name.SetBuilder(builder, this);
            }

            public MemberProxy<SqlName> GetNameSlot()
            {
                // Returns a proxy that reaches the name field by reference, so writes through the
                // proxy land in this builder's member.
                return CreateMemberProxy(this, (newBuilder) => { return ref newBuilder.name; });
            }
            
            /// <summary>
            /// With an origin, builds by copying the origin; because Copy treats null as keep, a
            /// null member value keeps the origin's Name. Without an origin, a new node is emitted,
            /// and an ArgumentNullException for a missing name is rethrown as the builder's
            /// missing-member exception.
            /// </summary>
            protected override TSqlUpdateStatisticsName BuildImpl()
            {
                if (Origin != null)
                {
                    return Origin.Copy(name.GetValue(), CopyTrackerToken);
                }
                else
                {
                    try
                    { 
                        return TSqlEmit.Instance.UpdateStatisticsName(
                            name.GetValue());
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
        
    }

}

/*
 * Models the SelectedLogProviders element of a DTSX package as an AST node that holds a single
 * sequence of DtsxSelectedLogProvider children. ReadFrom parses each child element and passes the
 * results to DtsxEmit to build the node. WriteTo writes the element back out, and each child
 * writes itself in its stored order. Copy, Replace and the Builder produce new nodes through
 * DtsxEmit instead of changing an existing one. The nested Serializer stores and restores the one
 * child sequence under a fixed key.
 */
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Snowflake.SnowConvert.Dtsx.AST
{
    public class DtsxSelectedLogProviders:DtsxCompound
    {
       /// <summary>
       /// Child entries in document order. The validating constructors guarantee it is non-null,
       /// while the protected overloads assign it without that check.
       /// </summary>
       public readonly Zenletia.Common.AST.Sequence<DtsxSelectedLogProvider> SelectedLogProvider; 
        public const string NodeName = "SelectedLogProviders";
        public static DtsxSelectedLogProviders ReadFrom(XElement element)
        {
            // Only direct children named SelectedLogProvider are read, and any other child
            // elements are ignored. An element with no matching children produces an empty array,
            // not null.
            var selectedLogProvider = element.Elements("SelectedLogProvider").Select(el => DtsxSelectedLogProvider.ReadFrom(el)).ToArray();
            return DtsxEmit.Instance.SelectedLogProviders( selectedLogProvider);
        }
        public override void WriteTo(System.Xml.XmlWriter writer)
        {
            // Children are written in sequence order. With an empty sequence, WriteEndElement
            // closes the element with no content between its tags.
            writer.WriteStartElement(NodeName);
            foreach (var x in SelectedLogProvider)
            {
                x.WriteTo(writer);
            }
            writer.WriteEndElement();
        }
        #region Boilerplate AST node code
        
        /// <summary>
        /// MemberValidation throws rather than returning false, so the null branch of the ternary
        /// is never taken. The ternary exists only so the check can run inside the constructor
        /// initializer, before the chained constructor stores the value.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxSelectedLogProviders(
            Zenletia.Common.AST.Sequence<DtsxSelectedLogProvider> selectedLogProvider)
                : this(MemberValidation(selectedLogProvider) ? selectedLogProvider : null, 0)
        {
        }
      
        [ExcludeFromCodeCoverage]
        private static bool MemberValidation(Zenletia.Common.AST.Sequence<DtsxSelectedLogProvider> selectedLogProvider)
        {
            // The member name passed here becomes the exception's parameter name.
            // Builder.BuildImpl catches the resulting ArgumentNullException and turns it into a
            // missing-member exception.
            var notNull1 = selectedLogProvider == null ? "SelectedLogProvider" : null;
            if (notNull1 != null)
            {
                throw new ArgumentNullException(notNull1, "DtsxSelectedLogProviders must not contain null members.");
            }
            return true;
        }
        
        /// <summary>
        /// The unused int parameter exists only to tell this overload apart from the internal
        /// one-argument constructor. This overload skips MemberValidation, and the Serializer calls
        /// it when rebuilding a node.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxSelectedLogProviders(
                Zenletia.Common.AST.Sequence<DtsxSelectedLogProvider> selectedLogProvider,
                int __filler)
            : base(0)
        {
            this.SelectedLogProvider = selectedLogProvider;
        }
        
        /// <summary>
        /// Validates the sequence the same way as the location-free overload, then forwards it
        /// together with the source location.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal DtsxSelectedLogProviders(
                Zenletia.Common.AST.Sequence<DtsxSelectedLogProvider> selectedLogProvider,
                ref Zenletia.Common.AST.LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(selectedLogProvider) ? selectedLogProvider : null)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected DtsxSelectedLogProviders(
                ref Zenletia.Common.AST.LocationInfo locationInfo,
                Zenletia.Common.AST.Sequence<DtsxSelectedLogProvider> selectedLogProvider)
            : base(ref locationInfo, false)
        {
            this.SelectedLogProvider = selectedLogProvider;
        }
        
        /// <summary>
        /// Error-node constructors, like the ones that follow, leave SelectedLogProvider
        /// unassigned, so it is null on nodes created this way.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected DtsxSelectedLogProviders(
            ref Zenletia.Common.AST.LocationInfo locationInfo,
            bool isError)
            : base(ref locationInfo, isError)
        {
        }
        
        /// <summary>
        /// NodeFactory uses this constructor for error nodes built from raw text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxSelectedLogProviders(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            : base(text)
        {
        }
        
        /// <summary>
        /// NodeFactory uses this constructor for error nodes that have only a location; it passes
        /// true as the error flag.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected internal DtsxSelectedLogProviders(ref Zenletia.Common.AST.LocationInfo locationInfo)
            : base(ref locationInfo, true)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected DtsxSelectedLogProviders(Zenletia.Common.AST.PlainAtom node)
            : base(node)
        {
        }
        
        [ExcludeFromCodeCoverage]
        protected override int AstType => DtsxConstants.SelectedLogProviders;
        
        /// <summary>
        /// The index is ignored because SlotCount is 1, so the only slot is always the child
        /// sequence.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Zenletia.Common.AST.Slot slot)
        {
            return this.SelectedLogProvider.Fill(ref slot);
        }
        
        [ExcludeFromCodeCoverage]
        protected override int SlotCount => 1;
        
        private static NodeFactory factory;

        [ExcludeFromCodeCoverage]
        public static Zenletia.Common.AST.Factory<DtsxSelectedLogProviders, Builder> Factory => factory ?? (factory = new NodeFactory());
        
        [ExcludeFromCodeCoverage]
        private class NodeFactory : Zenletia.Common.AST.Factory<DtsxSelectedLogProviders, Builder>
        {
            protected override DtsxSelectedLogProviders CreateErrorNode(ref Zenletia.Common.AST.LocationInfo location)
            {
                return new DtsxSelectedLogProviders(ref location);
            }
            protected override DtsxSelectedLogProviders CreateErrorNode(Zenletia.Common.AST.Sequence<Zenletia.Common.AST.PlainAtom> text)
            {
                return new DtsxSelectedLogProviders(text);
            }
            public override Builder CreateBuilder(DtsxSelectedLogProviders node)
            {
                return new Builder(node);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public DtsxSelectedLogProviders Copy(Zenletia.Common.AST.Sequence<DtsxSelectedLogProvider> selectedLogProvider = null, ICopyTrackerTokenSource trackerTokenSource = null)
        {
            // A null argument keeps the current sequence. For example, calling Copy() with no
            // arguments gives a new node with the same children, so Copy cannot be used to clear
            // the children.
            var result = DtsxEmit.Instance.CreateSelectedLogProviders(selectedLogProvider ?? this.SelectedLogProvider);
            TrackCopy(result, trackerTokenSource);
            return result;
        }
        
        [ExcludeFromCodeCoverage]
        protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
        {
            // Applies the replacer to the child sequence and always returns a newly created node,
            // even when nothing was replaced.
            return DtsxEmit.Instance.CreateSelectedLogProviders(ctx.Apply(this.SelectedLogProvider));
        }
        
        /// <summary>
        /// Returned as the Serializer's Key.
        /// </summary>
        private const long uniqueKey = 639276723910350236;
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<DtsxSelectedLogProviders>
        {
            public override long Key => uniqueKey;
            
            /// <summary>
            /// Exactly one child is written here, and CreateObject reads exactly one back, so the
            /// two methods must stay in step.
            /// </summary>
            protected override void WriteChildren(DtsxSelectedLogProviders node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                 node.SelectedLogProvider.Serialize(ctx);
            }
            
            protected override DtsxSelectedLogProviders CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // Rebuilds the node through the non-validating constructor.
                return new DtsxSelectedLogProviders(Zenletia.Common.AST.Sequence<DtsxSelectedLogProvider>.Read(ctx), 0);
            }
        }
        
        [ExcludeFromCodeCoverage]
        public class Builder:CompoundBuilder<DtsxSelectedLogProviders>
        {
            private Zenletia.Common.AST.Sequence<DtsxSelectedLogProvider> selectedLogProvider;
            private Zenletia.Common.AST.SequenceBuilder<DtsxSelectedLogProvider> selectedLogProviderBuilder;
            /// <summary>
            /// Without an origin, the sequence starts as null. BuildImpl then fails validation
            /// unless SelectedLogProvider or the sequence builder has been set.
            /// </summary>
            public Builder(DtsxSelectedLogProviders origin = null) : base(origin)
            {
                if (origin != null)
                {
                    selectedLogProvider = origin.SelectedLogProvider;
                    
                }
                
            }

            public override int TypeId => DtsxConstants.SelectedLogProviders;
            
            /// <summary>
            /// The sequence builder is created lazily from the current sequence. Once it exists,
            /// its Build result takes precedence over the field in BuildImpl.
            /// </summary>
            public Zenletia.Common.AST.SequenceBuilder<DtsxSelectedLogProvider> SelectedLogProviderBuilder { get => (selectedLogProviderBuilder ?? (selectedLogProviderBuilder = this.CreateSequenceBuilder(selectedLogProvider))); }

            public Zenletia.Common.AST.Sequence<DtsxSelectedLogProvider> SelectedLogProvider
            {
                get { return this.selectedLogProvider; }
                set
                {
                    this.selectedLogProvider = value;
                    this.SetModified();
                    // Dropping the old sequence builder stops its stale contents from overriding
                    // the newly assigned sequence when the node is built.
                    selectedLogProviderBuilder = null;
                }
            }
            
            protected override DtsxSelectedLogProviders BuildImpl()
            {
                if (base.Origin != null)
                {
                    // If both the builder and the field are null, Copy falls back to the origin's
                    // own sequence.
                    return base.Origin.Copy((selectedLogProviderBuilder?.Build() ?? this.selectedLogProvider), this.CopyTrackerToken);
                }
                else
                {
                    try
                    {
                        return DtsxEmit.Instance.SelectedLogProviders((selectedLogProviderBuilder?.Build() ?? this.selectedLogProvider));
                    }
                    catch(ArgumentNullException e)
                    {
                        // A null member reported by MemberValidation is rethrown as the builder's
                        // missing-member exception.
                        throw this.GetMissingMemberException(e);
                    }
                }
            }
        }
        #endregion
    }    
}

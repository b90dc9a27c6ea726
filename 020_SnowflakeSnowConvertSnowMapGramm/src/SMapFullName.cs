/*
 * Compound node for a qualified name, made of one SMapName followed by a sequence of
 * SMapNameSuffix children. The validated constructors reject null members, while the filler and
 * location overloads either skip that check or build error nodes. Children keep the fixed order
 * Name then Suffixes in GetSlot, the serializer and Replace. New instances are made through
 * SMapEmit, either directly, through Copy, or through the Builder, which tracks edits against an
 * optional origin node.
 */
using Zenletia.Common.AST;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.Tools;


namespace Snowflake.SnowConvert.SnowMapGrammar.AST
{
    public partial class SMapFullName
    {
        /// <summary>
        /// Concatenates with no separator: a name whose GetName is "A" with suffixes returning "B"
        /// and "C" yields "ABC", and empty Suffixes yields just the name text.
        /// </summary>
        public string GetName() { return Name.GetName() + string.Join("", Suffixes.Select(x => x.GetName())); }
    }

    /// <summary>
    /// Represents a FullName node of the AST.
    /// </summary>
    public partial class SMapFullName : SMapCompound
    {
        public readonly SMapName Name;
		public readonly Sequence<SMapNameSuffix> Suffixes;

        public const string NodeName = "FullName";

        static Factory0 factory;

        // Provides a unique identification number for the members of the node.
    	const long uniqueKey = 638651888972311700L;

        /// <summary>
        /// MemberValidation runs inside the constructor initializer; it either throws on a null
        /// member or returns true, so name is always passed through unchanged.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal SMapFullName(SMapName name, Sequence<SMapNameSuffix> suffixes)
            : this(MemberValidation(name, suffixes) ? name : null, suffixes, 0)
        {
        }

        [ExcludeFromCodeCoverage]
        static bool MemberValidation(SMapName name, Sequence<SMapNameSuffix> suffixes) 
        {
            // Name is checked first, so when both members are null the exception reports Name.
            var missing = name is null ? "Name" : suffixes is null ? "Suffixes" : null;
            if (missing is not null)
                throw new ArgumentNullException(missing, "SMapFullName must not contain null members.");
            return true;
        }
    
        /// <summary>
        /// Performs no null check; the serializer and the validated overload call it directly.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SMapFullName(SMapName name, Sequence<SMapNameSuffix> suffixes, int __filler) : base(0)
        {
            Name = name;
            Suffixes = suffixes;
        }
        
        [ExcludeFromCodeCoverage]
        internal SMapFullName(SMapName name, Sequence<SMapNameSuffix> suffixes, ref LocationInfo locationInfo)
            : this(ref locationInfo, MemberValidation(name, suffixes) ? name : null, suffixes)
        {
        }

        [ExcludeFromCodeCoverage]
        protected SMapFullName(ref LocationInfo locationInfo, SMapName name, Sequence<SMapNameSuffix> suffixes) : base(ref locationInfo, false)
        {
            Name = name;
            Suffixes = suffixes;
        }

        /// <summary>
        /// The error-node constructors never assign Name or Suffixes, so both stay null and code
        /// walking such a node must not assume they are set.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected SMapFullName(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }

        [ExcludeFromCodeCoverage]
        protected internal SMapFullName(Sequence<PlainAtom> text)  : base(text) { }

        [ExcludeFromCodeCoverage]
        protected internal SMapFullName(ref LocationInfo locationInfo)  : base(ref locationInfo, true) { }

        [ExcludeFromCodeCoverage]
        protected SMapFullName(PlainAtom node) : base(node) { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SMapConstants.FullName; } }

        /// <summary>
        /// Slot 0 is Name and slot 1 is Suffixes, matching a SlotCount of 2; any other index throws
        /// ArgumentException.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot)
        {
            if (index == 0)
                return slot.Fill(Name);
            else if (index == 1)
                return Suffixes.Fill(ref slot);
            
            throw new ArgumentException("Index out of bounds");
        }

        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 2; } }

        /// <summary>
        /// Factory0 is created on first access and cached in a static field.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static Factory<SMapFullName, Builder> Factory { get { return factory ?? (factory = new Factory0()); } }

        /// <summary>
        /// A null argument means "keep the current member", so Copy cannot clear a member. The new
        /// node is built through SMapEmit.CreateFullName and then registered with TrackCopy.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public SMapFullName Copy(SMapName name = default, Sequence<SMapNameSuffix> suffixes = default, Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
        {
            var copy = SMapEmit.Instance.CreateFullName(name ?? Name, suffixes ?? Suffixes);
            TrackCopy(copy, trackerTokenSource);
            return copy;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            return SMapEmit.Instance.CreateFullName(ctx.Apply(Name), ctx.Apply(Suffixes));
        }

    	[ExcludeFromCodeCoverage]
        private class Factory0 : Factory<SMapFullName, Builder>
        {
            protected override SMapFullName CreateErrorNode(ref LocationInfo location)
            {
                return new SMapFullName(ref location);
            }

            protected override SMapFullName CreateErrorNode(Sequence<PlainAtom> text)
            {
                return new SMapFullName(text);
            }

            public override Builder CreateBuilder(SMapFullName node)
            {
                return new Builder(node);
            }
        }

        #region Serializer

        [ExcludeFromCodeCoverage]
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<SMapFullName>
        {
			public override long Key { [ExcludeFromCodeCoverage]	get { return uniqueKey; } }

            /// <summary>
            /// Writes Name before Suffixes; CreateObject reads them back in the same order, so the
            /// two methods must change together.
            /// </summary>
            protected override void WriteChildren(SMapFullName node, Zenletia.Common.Serialization.SerializerContext ctx)
            {
                ctx.Write(node.Name);
				node.Suffixes.Serialize(ctx);
            }

        	protected override SMapFullName CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
        	{
        		// Uses the filler constructor, so deserialized members are not null-checked.
        		return new SMapFullName((SMapName)ctx.Read(), Sequence<SMapNameSuffix>.Read(ctx), 0);
        	}
    	}

        #endregion

        #region Builder

    	[ExcludeFromCodeCoverage]
    	public class Builder : Zenletia.Common.AST.CompoundBuilder<SMapFullName>
        {
            SMapName name;
			Sequence<SMapNameSuffix> suffixes;
        	SequenceBuilder<SMapNameSuffix> suffixesBuilder;

            /// <summary>
            /// With an origin node, the builder starts from that node's members; without one, both
            /// members start null.
            /// </summary>
            public Builder(SMapFullName origin = null) : base(origin)
            {
                if (origin is null)
                    return;

                name = origin.Name;
                suffixes = origin.Suffixes;
            }

            public override int TypeId { get { return SMapConstants.FullName; } }

            public SMapName Name
            {
                get { return name; }
                set
                {
                    // A null Name is refused only when there is no origin. With an origin, null is
                    // accepted, and BuildImpl then keeps the origin's Name, because Copy falls
                    // back on null.
                    if (Origin is null && value is null)
                        throw new ArgumentNullException(nameof(value), "Name value can't be null.");
                    name = value;
                    SetModified(); 
                }
            }

			/// <summary>
			/// The sequence builder is created on first request from the current Suffixes.
			/// Assigning Suffixes drops it, so any edits made through an earlier SuffixesBuilder
			/// are discarded.
			/// </summary>
			public SequenceBuilder<SMapNameSuffix> SuffixesBuilder { get { return suffixesBuilder ?? (suffixesBuilder = CreateSequenceBuilder(suffixes)); } }
			public Sequence<SMapNameSuffix> Suffixes
			{
				get { return suffixes; }
				set { suffixes = value; SetModified(); suffixesBuilder = null; }
			}

            /// <summary>
            /// A pending SuffixesBuilder takes precedence over the Suffixes field. Origin-based
            /// builds go through Copy with the copy tracker token. Otherwise SMapEmit.FullName is
            /// called, and any ArgumentNullException it throws is rethrown through
            /// GetMissingMemberException.
            /// </summary>
            protected override SMapFullName BuildImpl()
            {
                if (Origin is not null)
                    return Origin.Copy(name, suffixesBuilder?.Build() ?? suffixes, CopyTrackerToken);
                else
                {
                    try { return SMapEmit.Instance.FullName(name, suffixesBuilder?.Build() ?? suffixes); }
                    catch (ArgumentNullException e) { throw GetMissingMemberException(e); }
                }
            }
        }

        #endregion
    }
}

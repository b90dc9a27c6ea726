/*
 * Represents the external data properties of an Oracle table as an immutable node with three
 * optional children: a default directory, access parameters and a directory location. The internal
 * constructors run a validation step that checks nothing and chain to field-assigning
 * constructors. The serializer writes and reads the three options in a fixed order, and GetSlot
 * exposes them in that same order. The nested Builder keeps each child either as a plain value or
 * as a nested builder. BuildImpl resolves each child, building any nested builder first, before
 * producing the node through Copy or the emitter.
 */
using System.Diagnostics.CodeAnalysis;
using System;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraExternalDataProps : OraCompound
    {
		/// <summary>
		/// All three members are Options, and none of them is checked when the node is constructed.
		/// </summary>
		public readonly Option<OraDefaultDirectory> DefaultDirectory;
		public readonly Option<OraAccessParameters> AccessParameters;
		public readonly Option<OraDirectoryLocation> DirectoryLocation;
		
		
		public const string NodeName = "ExternalDataProps";

		private const long uniqueKey = 639276723778566855L;

		
		/// <summary>
		/// No member is checked, so errorName stays null, the throw is never reached and the method
		/// always returns true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation()
		{
			string errorName = null;
			
			if(null != errorName)
				throw new ArgumentNullException(errorName, "OraExternalDataProps must not contain null members.");
			return true;
		}


		
		[ExcludeFromCodeCoverage]
		internal OraExternalDataProps(Option<OraDefaultDirectory> defaultDirectory, Option<OraAccessParameters> accessParameters, Option<OraDirectoryLocation> directoryLocation) : this(MemberValidation() ? defaultDirectory : default, accessParameters, directoryLocation, 0) { }

		[ExcludeFromCodeCoverage]
		internal OraExternalDataProps(Option<OraDefaultDirectory> defaultDirectory, Option<OraAccessParameters> accessParameters, Option<OraDirectoryLocation> directoryLocation, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation() ? defaultDirectory : default, accessParameters, directoryLocation) { }

		/// <summary>
		/// The int parameter only selects this overload; the serializer calls it with 0, and it
		/// skips MemberValidation.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraExternalDataProps(Option<OraDefaultDirectory> defaultDirectory, Option<OraAccessParameters> accessParameters, Option<OraDirectoryLocation> directoryLocation, int __filler): base(0)
		{
			this.DefaultDirectory = defaultDirectory;
			this.AccessParameters = accessParameters;
			this.DirectoryLocation = directoryLocation;
        }
        
		[ExcludeFromCodeCoverage]
		protected OraExternalDataProps(ref LocationInfo locationInfo, Option<OraDefaultDirectory> defaultDirectory, Option<OraAccessParameters> accessParameters, Option<OraDirectoryLocation> directoryLocation)
        	: base(ref locationInfo, false)
		{
			this.DefaultDirectory = defaultDirectory;
			this.AccessParameters = accessParameters;
			this.DirectoryLocation = directoryLocation;
		}
        
		[ExcludeFromCodeCoverage]
		protected OraExternalDataProps(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError) { }
		
		[ExcludeFromCodeCoverage]
		protected internal OraExternalDataProps(Sequence<PlainAtom> text)
			: base(text) { }

		/// <summary>
		/// Error node for a location: passes isError true and leaves all three options at their
		/// defaults.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraExternalDataProps(ref LocationInfo locationInfo)
        	: base(ref locationInfo, true) { }

		[ExcludeFromCodeCoverage]
		protected OraExternalDataProps(PlainAtom node) : base(node) { }
		
		[ExcludeFromCodeCoverage]
		protected override int AstType
        {
            get { return OraConstants.ExternalDataProps; }
        }

		/// <summary>
		/// Slots 0, 1 and 2 follow the field order and the serializer order; an index of 3 or more
		/// throws, matching SlotCount of 3.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
			case 0:  return this.DefaultDirectory.Fill(ref slot);
			case 1:  return this.AccessParameters.Fill(ref slot);
			case 2:  return this.DirectoryLocation.Fill(ref slot);
				default  : throw new ArgumentException("Index out of bounds");
			}
        }
		[ExcludeFromCodeCoverage]
		protected override int SlotCount
        {
            get { return 3;}
		}
		
		
		
		/// <summary>
		/// Created on the first read of Factory and reused afterwards.
		/// </summary>
		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static new Factory<OraExternalDataProps, OraExternalDataProps.Builder> Factory
		{
			get { return  factory ?? (factory = new NodeFactory()); }
		}
        
        /// <summary>
        /// <para>Creates a copy of this node with the specified changes.</para>
        /// <para>
        /// <c>Note:</c> If a property is not specified, the new node will contain the same value as this node.
        /// </para>
        /// <para>
        /// This method allows to directly track copied elements and their relations. To utilize that, you
        /// can pass a <see cref="Zenletia.Common.Tools.ICopyTrackerTokenSource"/> in the last parameter.
        /// </para>
        /// </summary>
		[ExcludeFromCodeCoverage]
		public OraExternalDataProps Copy(Option<OraDefaultDirectory>? defaultDirectory = default(Option<OraDefaultDirectory>?), Option<OraAccessParameters>? accessParameters = default(Option<OraAccessParameters>?), Option<OraDirectoryLocation>? directoryLocation = default(Option<OraDirectoryLocation>?), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// Example: Copy(accessParameters: x) passes x for AccessParameters and this node's
			// DefaultDirectory and DirectoryLocation for the other two, because only that nullable
			// argument has a value.
			var result = OraEmit.Instance.CreateExternalDataProps(defaultDirectory.HasValue ? defaultDirectory.Value : this.DefaultDirectory, accessParameters.HasValue ? accessParameters.Value : this.AccessParameters, directoryLocation.HasValue ? directoryLocation.Value : this.DirectoryLocation);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		/// <summary>
		/// Each option goes through the replacer context, and the emitter always creates a new node
		/// from the results.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateExternalDataProps(ctx.Apply(this.DefaultDirectory), ctx.Apply(this.AccessParameters), ctx.Apply(this.DirectoryLocation));
		}
		[ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<OraExternalDataProps, OraExternalDataProps.Builder>
		{
			protected override OraExternalDataProps CreateErrorNode(ref LocationInfo location)
			{
				return new OraExternalDataProps(ref location);
			}
			
			protected override OraExternalDataProps CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraExternalDataProps(text);
			}
			
			public override OraExternalDataProps.Builder CreateBuilder(OraExternalDataProps node)
			{
				return new OraExternalDataProps.Builder(node);
			}
			
		}

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraExternalDataProps>
		{
			public override long Key {get{ return uniqueKey; }}

			/// <summary>
			/// Must match the read order in CreateObject; if one side is reordered, options are
			/// read into the wrong members.
			/// </summary>
			protected override void WriteChildren(OraExternalDataProps node, SerializerContext ctx)
			{
				node.DefaultDirectory.Serialize(ctx);
				node.AccessParameters.Serialize(ctx);
				node.DirectoryLocation.Serialize(ctx);
			}
			
			protected override OraExternalDataProps CreateObject(SerializerContext ctx)
			{
				return new OraExternalDataProps(
Option<OraDefaultDirectory>.Read(ctx) /* DefaultDirectory */,
Option<OraAccessParameters>.Read(ctx) /* AccessParameters */,
Option<OraDirectoryLocation>.Read(ctx) /* DirectoryLocation */,
0);
			}
		}
        
        #region Builder
        /// <summary>
        /// Builder for <see cref="OraExternalDataProps"/> allows for altering it's values,
        /// an optimal way for creating a new AST that is a slightly modified copy of it's origin.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraExternalDataProps>
	    {
			/// <summary>
			/// Only options that have a value are copied into the member fields; absent ones leave
			/// that Member at its default.
			/// </summary>
			public Builder(OraExternalDataProps origin = null)
			: base(origin)
			{
				if (origin != null)
                {
					if ( origin.DefaultDirectory.HasValue ) this.defaultDirectory.Value =  origin.DefaultDirectory.Value;
					if ( origin.AccessParameters.HasValue ) this.accessParameters.Value =  origin.AccessParameters.Value;
					if ( origin.DirectoryLocation.HasValue ) this.directoryLocation.Value =  origin.DirectoryLocation.Value;
				}
			}
			
			public override int TypeId
			{
			    get { return OraConstants.ExternalDataProps; }
			}
			
			public OraDefaultDirectory DefaultDirectory
			{
                get{ return this.defaultDirectory.Value; }
                set{ this.defaultDirectory.SetValue(value, this); }
            }
			/// <summary>
			/// Returns a nested builder for the default directory from the given factory, through
			/// GetBuilder on the member field. BuildImpl then prefers that builder's Build result
			/// over the stored value.
			/// </summary>
			public TBuilder GetDefaultDirectoryBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraDefaultDirectory
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.defaultDirectory);
			}
			
			public void SetDefaultDirectoryBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : OraDefaultDirectory
			{
				this.defaultDirectory.SetBuilder(builder, this);
			}
			
			/// <summary>
			/// Passes CreateMemberProxy a ref-returning lambda to the defaultDirectory field, so
			/// the proxy refers to this builder's own member.
			/// </summary>
			public MemberProxy<OraDefaultDirectory> GetDefaultDirectorySlot()
			{
				return BaseBuilder.CreateMemberProxy(this, b => ref b.defaultDirectory);
			}
			
			public OraAccessParameters AccessParameters
			{
                get{ return this.accessParameters.Value; }
                set{ this.accessParameters.SetValue(value, this); }
            }
			public TBuilder GetAccessParametersBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraAccessParameters
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.accessParameters);
			}
			
			/// <summary>
			/// Overload that supplies the access-parameters node type's own Factory.
			/// </summary>
			public OraAccessParameters.Builder GetAccessParametersBuilder()
			{
			    return GetAccessParametersBuilder(OraAccessParameters.Factory);
			}
			
			public void SetAccessParametersBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : OraAccessParameters
			{
				this.accessParameters.SetBuilder(builder, this);
			}
			
			public MemberProxy<OraAccessParameters> GetAccessParametersSlot()
			{
				return BaseBuilder.CreateMemberProxy(this, b => ref b.accessParameters);
			}
			
			public OraDirectoryLocation DirectoryLocation
			{
                get{ return this.directoryLocation.Value; }
                set{ this.directoryLocation.SetValue(value, this); }
            }
			public TBuilder GetDirectoryLocationBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraDirectoryLocation
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref this.directoryLocation);
			}
			
			public OraDirectoryLocation.Builder GetDirectoryLocationBuilder()
			{
			    return GetDirectoryLocationBuilder(OraDirectoryLocation.Factory);
			}
			
			public void SetDirectoryLocationBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : OraDirectoryLocation
			{
				this.directoryLocation.SetBuilder(builder, this);
			}
			
			public MemberProxy<OraDirectoryLocation> GetDirectoryLocationSlot()
			{
				return BaseBuilder.CreateMemberProxy(this, b => ref b.directoryLocation);
			}
			/// <summary>
			/// Each member resolves as Builder?.Build() ?? Value: a nested builder wins, and the
			/// stored value is used when there is no builder or Build returns null. With an origin,
			/// each result is wrapped in Option.New and passed to Copy, so all three members are
			/// replaced rather than inherited. Without an origin, an ArgumentNullException from the
			/// emitter becomes a missing-member exception.
			/// </summary>
			protected override OraExternalDataProps BuildImpl()
			{
				if (null != this.Origin)
					return Origin.Copy(Option.New(defaultDirectory.Builder?.Build() ?? defaultDirectory.Value), Option.New(accessParameters.Builder?.Build() ?? accessParameters.Value), Option.New(directoryLocation.Builder?.Build() ?? directoryLocation.Value), CopyTrackerToken);
				try { return OraEmit.Instance.ExternalDataProps(
					defaultDirectory.Builder?.Build() ?? defaultDirectory.Value
					,accessParameters.Builder?.Build() ?? accessParameters.Value
					,directoryLocation.Builder?.Build() ?? directoryLocation.Value
					); }
				catch (ArgumentNullException ex) { throw GetMissingMemberException(ex); }
			}
			
			/// <summary>
			/// Each Member holds either a value or a nested builder for one child; the properties,
			/// builder accessors and slot proxies above all work on these fields.
			/// </summary>
			private BaseBuilder.Member<OraDefaultDirectory> defaultDirectory;
			private BaseBuilder.Member<OraAccessParameters> accessParameters;
			private BaseBuilder.Member<OraDirectoryLocation> directoryLocation;
		}
        #endregion Builder

    }
}

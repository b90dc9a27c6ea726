/*
 * Holds an immutable syntax tree node with three children: a default keyword, a directory keyword
 * and a directory name. The internal constructors reject null children and chain to protected
 * constructors that only assign the fields, while error nodes come from raw text or a location.
 * GetSlot exposes the children as slots 0 to 2, and the serializer uses the same order. Only
 * DirectoryName can be changed through Copy or the Builder; both keywords are always taken from
 * the existing node.
 */
using System;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using AST = Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast{
	/// <remarks/>
	public class OraDefaultDirectory: OraCompound
	{
		/// <remarks/>
		public readonly AST.SqlKeyword Default;
		/// <remarks/>
		public readonly OraKeyword Directory;
		/// <remarks/>
		public readonly AST.SqlName DirectoryName;

		/// <remarks/>
		public const string NodeName="DefaultDirectory";

		/// <summary>
		/// Stays null until the Factory property first reads it, and then holds the shared
		/// NodeFactory.
		/// </summary>
		static Factory<OraDefaultDirectory,OraDefaultDirectory.Builder> factory = null;

		/// <summary>
		/// Returned as Serializer.Key to tag this node type in serialized output.
		/// </summary>
		private const long uniqueKey=639276723778812773L;

		#region Constructors

		/// <remarks/>
		[ExcludeFromCodeCoverage]
		internal protected OraDefaultDirectory (
			Sequence<PlainAtom> text
		) : base (text)
		{}

		#region Simple
		
		/// <remarks/>
		[ExcludeFromCodeCoverage]
		internal protected OraDefaultDirectory (
			ref LocationInfo locationInfo
		) : base (ref locationInfo, true)
		{}
		
		/// <remarks/>
		[ExcludeFromCodeCoverage]
		protected OraDefaultDirectory(
			PlainAtom node
		) : base (node)
		{}
		#endregion //Simple

		#region CommonData
		/// <remarks/>
		[ExcludeFromCodeCoverage]
		internal OraDefaultDirectory (
			AST.SqlKeyword @default, 
			OraKeyword directory, 
			AST.SqlName directoryName
		):this
		(
			MemberValidation(@default, directory, directoryName) ? @default : null, //Apply MemberValidatation
			directory,
			directoryName,
			0
		)
		{}	

		/// <remarks/>
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(
			AST.SqlKeyword @default, 
			OraKeyword directory, 
			AST.SqlName directoryName
		)
		{
			// Reports only the first null member in declaration order; with all three null, the
			// exception names "Default".
			string missedMemberName=
				(@default==null)? "Default"
			:	(directory==null)? "Directory"
			:	(directoryName==null)? "DirectoryName"
			:	null;
			if (missedMemberName!=null)
			{
				throw new ArgumentNullException(missedMemberName, "OraDefaultDirectory must not contain null members.");
			}
			else
			{
				return true;
			}
		}

		/// <remarks>
		/// Don't use externally.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		protected OraDefaultDirectory (
			AST.SqlKeyword @default, 
			OraKeyword directory, 
			AST.SqlName directoryName,

			int __filler
		) : base(0)
		{
			// The unused int parameter only separates this unvalidated overload, which the
			// deserializer calls, from the validating one.
			Default=@default;
			Directory=directory;
			DirectoryName=directoryName;
		}
		#endregion //CommonData

		#region ExplicitLocation
		/// <remarks/>
		[ExcludeFromCodeCoverage]
		internal OraDefaultDirectory (
			AST.SqlKeyword @default, 
			OraKeyword directory, 
			AST.SqlName directoryName,

			ref LocationInfo locationInfo
		) : this
		(
			ref locationInfo,
			
			MemberValidation(@default,directory,directoryName)? @default: null, //Apply MemberValidatation
			directory,
			directoryName
		){				
		}

		/// <remarks>
		/// Don't use externally.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		protected OraDefaultDirectory (
			ref LocationInfo locationInfo,
			
			AST.SqlKeyword @default, 
			OraKeyword directory, 
			AST.SqlName directoryName
		) : base(ref locationInfo, false)
		{			
			//Members must not be null at this point			
			Default=@default;
			Directory=directory;
			DirectoryName=directoryName;
		}
		
		/// <remarks/>
		[ExcludeFromCodeCoverage]
		protected OraDefaultDirectory (
			ref LocationInfo locationInfo, 
			bool isError
		) : base (ref locationInfo, isError)
		{}
		#endregion //ExplicitLocation
		
		#endregion
		#region Properties

		/// <remarks/>
		[ExcludeFromCodeCoverage]
		protected override int AstType{
			// Must name the same constant as Builder.TypeId.
			get{return OraConstants.DefaultDirectory;}
		}

		/// <remarks/>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot (int index, ref Slot slot)
		{
			// Slot order must match SlotCount and the serializer's write order.
			switch(index)
			{
				case 0: return slot.Fill (Default);
				case 1: return slot.Fill (Directory);
				case 2: return slot.Fill (DirectoryName);

				default: throw new ArgumentException("Index out of bounds");
			}
		}

		/// <remarks/>
		[ExcludeFromCodeCoverage]
		protected override int SlotCount{
			// Must equal the number of cases in GetSlot.
			get{ return 3; }
		}
		#endregion
		#region AST Work
		/// <remarks/>
		[ExcludeFromCodeCoverage]
		public static Factory<OraDefaultDirectory,OraDefaultDirectory.Builder> Factory
		{
			get
			{
				// Creates the NodeFactory on first access and returns the same instance
				// afterwards.
				return OraDefaultDirectory.factory
					?? (OraDefaultDirectory.factory=new NodeFactory ());
			}
		}

		/// <remarks>
		/// Note that defaults have to come with actual parameter itself or default(T)
        /// Do not set defaults for parameters assuming that the value exists in the current node
        /// in the cases when the reference is null.
		/// </remarks>
		[ExcludeFromCodeCoverage]
		public OraDefaultDirectory Copy (
			AST.SqlName directoryName=null,
			ICopyTrackerTokenSource trackerTokenSource=null
		)
		{
			// A null directoryName keeps this node's name, so Copy cannot clear it; both keywords
			// always come from this node.
			OraDefaultDirectory that=
				OraEmit.Instance.CreateDefaultDirectory(
					this.Default,
					this.Directory,
					directoryName?? this.DirectoryName
				);

			this.TrackCopy (that, trackerTokenSource);
			return that;
		}

		/// <remarks/>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace (ReplacerContext ctx)
		{
			// Each child goes through ctx.Apply, and a new node is created from the results.
			return OraEmit.Instance.CreateDefaultDirectory(
				ctx.Apply(this.Default),
				ctx.Apply(this.Directory),
				ctx.Apply(this.DirectoryName)
			);
		}
		
		/// <remarks/>
		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraDefaultDirectory,OraDefaultDirectory.Builder>
		{
			#region Creation

			/// <remarks/>
			protected override OraDefaultDirectory CreateErrorNode (
				ref LocationInfo location
			)
			{
				return new OraDefaultDirectory(ref location);
			}

			/// <remarks/>
			protected override OraDefaultDirectory CreateErrorNode (
				Sequence<PlainAtom> text
			)
			{
				return new OraDefaultDirectory(text);
			}
			#endregion
			#region Builder creation
			/// <remarks/>
			public override OraDefaultDirectory.Builder CreateBuilder (OraDefaultDirectory node)
			{
				return new OraDefaultDirectory.Builder(node);
			}
			#endregion
		}
		#endregion
		#region Serialization
		/// <remarks/>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraDefaultDirectory>
		{
			/// <remarks/>
			public override long Key
			{
				get
				{
					return OraDefaultDirectory.uniqueKey;
				}
			}
			
			/// <remarks/>
			protected override void WriteChildren (OraDefaultDirectory node, SerializerContext ctx)
			{
				// The order must match the reads in CreateObject.
				ctx.Write(node.Default);
				ctx.Write(node.Directory);
				ctx.Write(node.DirectoryName);
			}

			/// <remarks/>
			protected override OraDefaultDirectory CreateObject (
				SerializerContext ctx
			)
			{
				// Uses the filler overload, so children that are read back skip the null check.
				return new OraDefaultDirectory (
					(AST.SqlKeyword)ctx.Read (), 
					(OraKeyword)ctx.Read (), 
					(AST.SqlName)ctx.Read (),
						0
				);
			}
		}
		#endregion
		
		/// <remarks/>
		[ExcludeFromCodeCoverage]
		public class Builder:CompoundBuilder<OraDefaultDirectory>
		{
			#region Members

			/// <summary>
			/// Only the directory name has builder state, because the keywords cannot be changed
			/// through the builder.
			/// </summary>
			private BaseBuilder.Member<AST.SqlName> directoryName;
			#endregion

			#region Constructor
			/// <remarks/>
			public Builder(OraDefaultDirectory origin = null)
				: base(origin)
			{
				// With no origin, the name starts unset and must be set before building.
				if (origin != null)
				{
					directoryName.Value = origin.DirectoryName;
				}
			}
			#endregion
			#region Properties

			/// <remarks/>
			public override int TypeId
			{
				get { return OraConstants.DefaultDirectory; }
			}
			
			/// <remarks/>
			public AST.SqlName DirectoryName
			{
				get
				{
					return directoryName.Value;
				}
				set
				{
					// Null is rejected, so the name cannot be cleared through this setter.
					directoryName.SetValue(value ?? throw new System.ArgumentNullException("value", "DirectoryName value can't be null."), this);
				}
			}

			/// <remarks/>
			public TBuilder GetDirectoryNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : AST.SqlName
				where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				// Passes the member by reference so that the child builder it gets or creates
				// stays attached to it.
				return GetBuilder(factory, ref directoryName);
			}

			/// <remarks/>
			public void SetDirectoryNameBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : AST.SqlName
			{
				directoryName.SetBuilder(builder, this);
			}

			/// <remarks/>
			public MemberProxy<AST.SqlName> GetDirectoryNameSlot()
			{				
				// The ref-returning lambda gives the proxy direct access to the member field.
				return CreateMemberProxy (
					this,
					(builder => ref builder.directoryName)
				);
			}			
			#endregion

			#region Methods
			
			/// <remarks/>
			protected override OraDefaultDirectory BuildImpl()
			{
				// With an origin, the node is built by copying it; if the name yields null, Copy
				// keeps the origin's name.
				if (Origin != null)
				{
					return Origin.Copy(
						directoryName.GetValue(),
						CopyTrackerToken
					);
				}
				try
				{
					// With no origin, the node comes from OraEmit with the builder's Comments, and
					// a null name reported as ArgumentNullException is rethrown as a
					// missing-member exception.
					return OraEmit.Instance.DefaultDirectory(
						directoryName.GetValue(),
						Comments
					);
				}
				catch (System.ArgumentNullException exception)
				{
					throw GetMissingMemberException(exception);
				}
			}
			#endregion
		}
	}
}

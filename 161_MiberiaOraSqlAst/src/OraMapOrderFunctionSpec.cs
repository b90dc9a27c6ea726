/*
 * Represents a MAP or ORDER function spec in an Oracle type declaration as a tree node: the
 * sub-program spec from the base class, plus a leading map-or-order keyword. Public creation goes
 * through validating constructors, Copy, Replace or the nested Builder, and the last three all
 * emit new nodes through OraEmit. The node exposes five indexed slots for traversal and serializes
 * the same five children in the same order. The Serializer's read order must match its write
 * order: keyword, member-or-static, definition, then the optional IS/AS and body.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraMapOrderFunctionSpec: OraSubProgramSpec, IOraTypeDeclElement {
		
		[FirstAttribute]
		public readonly OraMapOrOrderKeyword MapOrOrder;
	
		public const string NodeName="MapOrderFunctionSpec";
	
		/// <summary>
		/// Created on first access to Factory and then shared by every instance.
		/// </summary>
		private static NodeFactory factory;	
			
		/// <summary>
		/// Returned by the nested Serializer as its Key.
		/// </summary>
		private const System.Int64 uniqueKey = 639_276_723_779_006_872L;
		
	    
		/// <summary>
		/// The null check runs inside the constructor initializer because the chained call must
		/// come before any body code. MemberValidation either throws or returns true, so the
		/// ternary always passes mapOrOrder on. The trailing 0 selects the protected overload,
		/// which does not validate.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraMapOrderFunctionSpec(OraMapOrOrderKeyword mapOrOrder, OraMemberOrStaticKeyword memberOrStatic, IOraSubProgramSpecDefinition definition, Option<OraIsAsKeyword> isAs, Option<OraPlProceduralSourceBody> body): this(MemberValidation(mapOrOrder, memberOrStatic, definition) ? mapOrOrder: default, memberOrStatic, definition, isAs, body, 0) {
		}
		
		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(OraMapOrOrderKeyword mapOrOrder, OraMemberOrStaticKeyword memberOrStatic, IOraSubProgramSpecDefinition definition) {
			// Reports the first null in the order MapOrOrder, MemberOrStatic, Definition. For
			// example, if both memberOrStatic and definition are null, the exception names
			// MemberOrStatic. The Option-typed isAs and body are not checked.
			var argNullEx = mapOrOrder == null ? nameof(MapOrOrder): memberOrStatic == null ? nameof(MemberOrStatic): definition == null ? nameof(Definition) : null;
			if(argNullEx != null)
				throw new ArgumentNullException(argNullEx, "OraMapOrderFunctionSpec must not contain null members.");
			return true;
		}
		
		
		/// <summary>
		/// Skips MemberValidation; __filler only makes this signature distinct.
		/// Serializer.CreateObject uses this overload, so deserialized nodes are not null-checked.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraMapOrderFunctionSpec(OraMapOrOrderKeyword mapOrOrder, OraMemberOrStaticKeyword memberOrStatic, IOraSubProgramSpecDefinition definition, Option<OraIsAsKeyword> isAs, Option<OraPlProceduralSourceBody> body, System.Int32 __filler): base(memberOrStatic, definition, isAs, body, 0) {
			MapOrOrder=mapOrOrder;
		}
			
	    
		/// <summary>
		/// Same validation as the first constructor, but also passes the source location by ref
		/// through to the base.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraMapOrderFunctionSpec(OraMapOrOrderKeyword mapOrOrder, OraMemberOrStaticKeyword memberOrStatic, IOraSubProgramSpecDefinition definition, Option<OraIsAsKeyword> isAs, Option<OraPlProceduralSourceBody> body, ref LocationInfo locationInfo): this(ref locationInfo, MemberValidation(mapOrOrder, memberOrStatic, definition) ? mapOrOrder: default, memberOrStatic, definition, isAs, body) {
		}
		
		[ExcludeFromCodeCoverage]
		protected OraMapOrderFunctionSpec(ref LocationInfo locationInfo, OraMapOrOrderKeyword mapOrOrder, OraMemberOrStaticKeyword memberOrStatic, IOraSubProgramSpecDefinition definition, Option<OraIsAsKeyword> isAs, Option<OraPlProceduralSourceBody> body):base(ref locationInfo, memberOrStatic, definition, isAs, body) {
			MapOrOrder=mapOrOrder;
		}
			
		// for error purposes 
		[ExcludeFromCodeCoverage]
		protected OraMapOrderFunctionSpec(ref LocationInfo locationInfo, bool isError):base(ref locationInfo, isError) {
		}
	    
		/// <summary>
		/// Used by NodeFactory to create error nodes from raw text.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraMapOrderFunctionSpec(Sequence<PlainAtom> text):base(text) {
		}
			
	    // Hides the constructor: error-reporters should use this constructor
		[ExcludeFromCodeCoverage]
		protected internal OraMapOrderFunctionSpec(ref LocationInfo locationInfo):base(ref locationInfo, true) {
		}
			
		[ExcludeFromCodeCoverage]
		protected OraMapOrderFunctionSpec(PlainAtom node): base(node) { }	

		
		[ExcludeFromCodeCoverage]
		protected override int AstType{ 
			get{ 
				return OraConstants.MapOrderFunctionSpec; 
			}
		}
		
		/// <summary>
		/// Slot indexes follow constructor parameter order. The optional IsAs and Body fill through
		/// their Option, and any index outside 0 to 4 throws, which must stay consistent with
		/// SlotCount.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot) {
			switch(index) {
				case 0: return slot.Fill(MapOrOrder);
				case 1: return slot.Fill(MemberOrStatic);
				case 2: return slot.Fill(Definition);
				case 3: return IsAs.Fill(ref slot);
				case 4: return Body.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}
		
		[ExcludeFromCodeCoverage]
		protected override int SlotCount {
			get { return 5;  }
		}
	
		/// <summary>
		/// Hides the base Factory so callers get one typed to this node and its Builder.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static new Factory<OraMapOrderFunctionSpec, Builder> Factory {
			get { return factory ?? (factory = new NodeFactory()); }
		}
	
		/// <summary>
		/// Error nodes come from either a location or raw text; builders start from an existing
		/// node.
		/// </summary>
		[ExcludeFromCodeCoverage]
		private class NodeFactory: Factory<OraMapOrderFunctionSpec, Builder> {
			protected override OraMapOrderFunctionSpec CreateErrorNode(ref LocationInfo location) { return new OraMapOrderFunctionSpec(ref location);}
			protected override OraMapOrderFunctionSpec CreateErrorNode(Sequence<PlainAtom> text) { return new OraMapOrderFunctionSpec(text);}
			public override Builder CreateBuilder(OraMapOrderFunctionSpec node) { return new Builder(node);}
		}		
		
		/// <summary>
		/// Passes null for mapOrOrder so Copy keeps this node's current MapOrOrder while the
		/// base-level members change.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override OraSubProgramSpec CopySubProgramSpec(OraMemberOrStaticKeyword memberOrStatic, IOraSubProgramSpecDefinition definition, Option<OraIsAsKeyword>? isAs, Option<OraPlProceduralSourceBody>? body, ICopyTrackerTokenSource trackerTokenSource)
			=> this.Copy(null, memberOrStatic, definition, isAs, body, trackerTokenSource);
		
		[ExcludeFromCodeCoverage]
		public OraMapOrderFunctionSpec Copy(OraMapOrOrderKeyword mapOrOrder = default, OraMemberOrStaticKeyword memberOrStatic = default, IOraSubProgramSpecDefinition definition = default, Option<OraIsAsKeyword>? isAs = default, Option<OraPlProceduralSourceBody>? body = default, ICopyTrackerTokenSource trackerTokenSource = default) {
			// A default keyword, member or definition keeps the current value. A null nullable
			// Option keeps the current IsAs or Body, while a supplied Option is used as given,
			// even one holding no value.
			var result = OraEmit.Instance.CreateMapOrderFunctionSpec(mapOrOrder == default ? MapOrOrder: mapOrOrder, memberOrStatic == default ? MemberOrStatic: memberOrStatic, definition ?? Definition, isAs.HasValue ? isAs.Value: IsAs, body.HasValue ? body.Value: Body);
			// Records the new node as a copy of this one, using the supplied token source.
			this.TrackCopy(result, trackerTokenSource);
			return result;
		}
			
		/// <summary>
		/// Rebuilds the node after ctx transforms each of the five children, in slot order.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		    => OraEmit.Instance.CreateMapOrderFunctionSpec(
		       ctx.Apply(MapOrOrder), 
		       ctx.Apply(MemberOrStatic), 
		       ctx.Apply(Definition), 
		       ctx.Apply(IsAs), 
		       ctx.Apply(Body)
		);
			
		
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraMapOrderFunctionSpec> {
	
			public override System.Int64 Key { get { return uniqueKey; } }
	
			/// <summary>
			/// This write order is the contract CreateObject reads back.
			/// </summary>
			protected override void WriteChildren(OraMapOrderFunctionSpec node, SerializerContext ctx) {
				ctx.Write(node.MapOrOrder);
				ctx.Write(node.MemberOrStatic);
				ctx.Write(node.Definition);
				node.IsAs.Serialize(ctx);
				node.Body.Serialize(ctx);
			}
			
			/// <summary>
			/// Reads the children in the order WriteChildren wrote them and uses the non-validating
			/// overload (trailing 0).
			/// </summary>
			protected override OraMapOrderFunctionSpec CreateObject(SerializerContext ctx)
				=>new OraMapOrderFunctionSpec((OraMapOrOrderKeyword)ctx.Read(),(OraMemberOrStaticKeyword)ctx.Read(),(IOraSubProgramSpecDefinition)ctx.Read(),Option<OraIsAsKeyword>.Read(ctx),Option<OraPlProceduralSourceBody>.Read(ctx),0);
		}

		[ExcludeFromCodeCoverage]
		public class Builder :CompoundBuilder<OraMapOrderFunctionSpec> {
			//Private data per attribute
			private OraMapOrOrderKeyword mapOrOrder;
				public override int TypeId {
					get { return OraConstants.MapOrderFunctionSpec; }
				}
			private OraMemberOrStaticKeyword memberOrStatic;
				/// <summary>
				/// Definition and body are held in Member wrappers, which can hold either a node
				/// value or a nested builder that is built later.
				/// </summary>
				private BaseBuilder.Member<IOraSubProgramSpecDefinition> definition;
			private OraIsAsKeyword isAs;
				private BaseBuilder.Member<OraPlProceduralSourceBody> body;

			/// <summary>
			/// With an origin, optional parts are copied only when present, so a missing IS/AS
			/// leaves isAs null and a missing body leaves the body member unset.
			/// </summary>
			public Builder(OraMapOrderFunctionSpec origin = default): base(origin) {
				if(origin != default) {		
						mapOrOrder=origin.MapOrOrder;
						memberOrStatic=origin.MemberOrStatic;
						definition.Value=origin.Definition;
						if(origin.IsAs.HasValue) {
							isAs=origin.IsAs.Value;
						}
						if(origin.Body.HasValue) {
							body.Value=origin.Body.Value;
						}
				}
			}
			public OraMapOrOrderKeyword MapOrOrder {
				get { return mapOrOrder; }
				set {
					// Null is rejected only when there is no origin; with an origin, a null here
					// makes Copy keep the origin's keyword.
					if(Origin == default && (value == null)) {
						throw new ArgumentNullException(nameof(value), "MapOrOrder value can't be null.");
					}
					mapOrOrder = value;
					SetModified();
				}
			}
			public OraMemberOrStaticKeyword MemberOrStatic {
				get { return memberOrStatic; }
				set {
					// Same rule as MapOrOrder: with an origin, null means keep the origin's value.
					if(Origin == default && (value == null)) {
						throw new ArgumentNullException(nameof(value), "MemberOrStatic value can't be null.");
					}
					memberOrStatic = value;
					SetModified();
				}
			}
			public IOraSubProgramSpecDefinition Definition {
				get {
					return definition.Value;
				}
				set {
					// Unlike the keyword setters, this rejects null even when an origin exists.
					definition.SetValue(value ?? throw new ArgumentNullException(nameof(value), "Definition value can't be null."), this);
				}
			}

			public TBuilder GetDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			where TNode: class, IOraSubProgramSpecDefinition {
				return GetBuilder<IOraSubProgramSpecDefinition, TNode, TBuilder>(factory, ref definition);
			}

			public void SetDefinitionBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode: class, IOraSubProgramSpecDefinition {
				definition.SetBuilder(builder, this);
			}

			public MemberProxy<IOraSubProgramSpecDefinition> GetDefinitionSlot()
			{
				// The static lambda returns a ref to this builder's own definition field, so the
				// proxy reads and writes the builder's slot directly.
				return CreateMemberProxy(this, static builder => ref builder.definition);
			}
			public OraIsAsKeyword IsAs {
				get { return isAs; }
				set {
					// Accepts null, which leaves the spec without an IS/AS keyword.
					isAs = value;
					SetModified();
				}
			}
			public OraPlProceduralSourceBody Body {
				get {
					return body.Value;
				}
				set {
					// Accepts null, leaving the spec without a body.
					body.SetValue(value, this);
				}
			}

			public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
			where TBuilder: Zenletia.Common.AST.BaseBuilder, Zenletia.Common.AST.IAstBuilder<TNode>
			where TNode: OraPlProceduralSourceBody {
				return GetBuilder<OraPlProceduralSourceBody, TNode, TBuilder>(factory, ref body);
			}

			public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder)
			where TNode: OraPlProceduralSourceBody {
				body.SetBuilder(builder, this);
			}

			public MemberProxy<OraPlProceduralSourceBody> GetBodySlot()
			{
				return CreateMemberProxy(this, static builder => ref builder.body);
			}


			/// <summary>
			/// With an origin, the build goes through Copy, so unchanged members keep the origin's
			/// values and the copy is tracked. A nested body builder, if set, is built first;
			/// otherwise the stored body value is used.
			/// </summary>
			protected override OraMapOrderFunctionSpec BuildImpl() {
				if(Origin != default) {
					return Origin.Copy(
						mapOrOrder, 
						memberOrStatic, 
						definition.GetValue(), 
						isAs, 
						Option.New(body.Builder?.Build() ?? body.Value),
						CopyTrackerToken
					);
				}
				// Without an origin, every required member must have been set. An
				// ArgumentNullException from emitting is turned into a missing-member exception
				// for this builder.
				try {
					return OraEmit.Instance.MapOrderFunctionSpec(
						mapOrOrder, 
						memberOrStatic, 
						definition.GetValue(), 
						isAs, 
						body.Builder?.Build() ?? body.Value
					);
				} catch(ArgumentNullException ex) {
					throw this.GetMissingMemberException(ex);
				}
			}
			[ExcludeFromCodeCoverage]
			new public Option<OraMapOrderFunctionSpec> TryBuild() => TryBuildImpl();
		}
	}
}

/*
 * Represents an Oracle object-type constructor specification as an immutable syntax-tree node. It
 * holds the optional FINAL and INSTANTIABLE keywords, a fixed set of required keywords around the
 * data type, an optional out definition, and an optional IsAs keyword and procedural body. Nodes
 * come from the validating internal constructors, from the serializer, from Copy and Replace
 * through OraEmit, or from the nested Builder, which edits only the optional members and the data
 * type. GetSlot, WriteChildren and CreateObject each walk the twelve members in the same
 * declaration order, so a member added or moved has to be changed in all three together.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using BB = Zenletia.Common.AST.BaseBuilder;
using AST = Zenletia.Common.AST;

#pragma warning disable 169

namespace Miberia.Ora.Sql.Ast {
	/// <summary>
	/// The seven non-Option members are required and are null-checked by MemberValidation in the
	/// internal constructors; the Option members may be empty.
	/// </summary>
	public class OraConstructorSpec : OraCreateTypeElementSpecItem
	, IOraTypeDeclElement, IOraCompound {
		public readonly Option<SqlKeyword> Final; // [0.1]
		public readonly Option<SqlKeyword> Instantiable; // [0.1]
		public readonly SqlKeyword Constructor;
		public readonly SqlKeyword Function;
		public readonly SqlDataType DataType;
		public readonly Option<OraConstructorSpecOutDefinition> OutDefinition; // [0.1]
		public readonly SqlKeyword Return;
		public readonly OraKeyword Self;
		public readonly SqlKeyword Aas;
		public readonly SqlKeyword Result;
		public readonly Option<OraIsAsKeyword> IsAs; // [0.1]
		public readonly Option<OraPlProceduralSourceBody> Body; // [0.1]
		public new const string NodeName = "ConstructorSpec";

		#region Implementation
		static readonly Zenletia.Common.Nil InitToken = OraLanguageServices.InitToken;
		/// <summary>
		/// Backing field for the Factory property, filled on the first read of that property.
		/// </summary>
		static NodeFactory factory;

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		static bool MemberValidation(SqlKeyword constructor, SqlKeyword function, SqlDataType dataType, SqlKeyword @return, OraKeyword self, SqlKeyword aas, SqlKeyword result)
		{
			// Picks the first null required member in declaration order, so with both function and
			// result null the exception names "Function".
			string memberName =
				constructor == null ? "Constructor" :
				function == null ? "Function" :
				dataType == null ? "DataType" :
				@return == null ? "Return" :
				self == null ? "Self" :
				aas == null ? "Aas" :
				result == null ? "Result" :
				null;

			if (memberName != null)
				throw new ArgumentNullException(memberName, "OraConstructorSpec must not contain null members.");

			// Returns true only so the call can sit inside a constructor initializer expression;
			// any null member has already thrown by this point.
			return true;
		}

		/// <summary>
		/// Runs MemberValidation before chaining. Because it either throws or returns true, the
		/// conditional always passes final unchanged, then calls the filler constructor with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraConstructorSpec(Option<SqlKeyword> final, Option<SqlKeyword> instantiable, SqlKeyword constructor, SqlKeyword function, SqlDataType dataType, Option<OraConstructorSpecOutDefinition> outDefinition, SqlKeyword @return, OraKeyword self, SqlKeyword aas, SqlKeyword result, Option<OraIsAsKeyword> isAs, Option<OraPlProceduralSourceBody> body) : this(MemberValidation(constructor, function, dataType, @return, self, aas, result) ? final : default, instantiable, constructor, function, dataType, outDefinition, @return, self, aas, result, isAs, body, 0) { }

		/// <summary>
		/// Does the same validation as the overload above, but chains to the location-carrying
		/// constructor so the node records its source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraConstructorSpec(Option<SqlKeyword> final, Option<SqlKeyword> instantiable, SqlKeyword constructor, SqlKeyword function, SqlDataType dataType, Option<OraConstructorSpecOutDefinition> outDefinition, SqlKeyword @return, OraKeyword self, SqlKeyword aas, SqlKeyword result, Option<OraIsAsKeyword> isAs, Option<OraPlProceduralSourceBody> body, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(constructor, function, dataType, @return, self, aas, result) ? final : default, instantiable, constructor, function, dataType, outDefinition, @return, self, aas, result, isAs, body) { }

		/// <summary>
		/// The trailing int only keeps this signature distinct from the validating internal one. It
		/// assigns members with no null checks, and it is the constructor the serializer calls.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraConstructorSpec(Option<SqlKeyword> final, Option<SqlKeyword> instantiable, SqlKeyword constructor, SqlKeyword function, SqlDataType dataType, Option<OraConstructorSpecOutDefinition> outDefinition, SqlKeyword @return, OraKeyword self, SqlKeyword aas, SqlKeyword result, Option<OraIsAsKeyword> isAs, Option<OraPlProceduralSourceBody> body, int __filler) :
			base(0)
		{
			Final = final;
			Instantiable = instantiable;
			Constructor = constructor;
			Function = function;
			DataType = dataType;
			OutDefinition = outDefinition;
			Return = @return;
			Self = self;
			Aas = aas;
			Result = result;
			IsAs = isAs;
			Body = body;
		}
		/// <summary>
		/// Assigns members without validation and passes false to the base, whereas the
		/// location-only constructor below passes true.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected OraConstructorSpec(ref LocationInfo locationInfo, Option<SqlKeyword> final, Option<SqlKeyword> instantiable, SqlKeyword constructor, SqlKeyword function, SqlDataType dataType, Option<OraConstructorSpecOutDefinition> outDefinition, SqlKeyword @return, OraKeyword self, SqlKeyword aas, SqlKeyword result, Option<OraIsAsKeyword> isAs, Option<OraPlProceduralSourceBody> body) :
			base(ref locationInfo, false)
		{
			Final = final;
			Instantiable = instantiable;
			Constructor = constructor;
			Function = function;
			DataType = dataType;
			OutDefinition = outDefinition;
			Return = @return;
			Self = self;
			Aas = aas;
			Result = result;
			IsAs = isAs;
			Body = body;
		}
		[ExcludeFromCodeCoverage]
		protected OraConstructorSpec(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError) { }
		/// <summary>
		/// NodeFactory.CreateErrorNode uses this to wrap raw atom text; the member fields keep
		/// their default values.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraConstructorSpec(AST.Sequence<PlainAtom> text) : base(text) { }
		/// <summary>
		/// Error-node constructor for a source location; it passes true where the full location
		/// constructor passes false.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal OraConstructorSpec(ref LocationInfo locationInfo) : base(ref locationInfo, true) { }
		[ExcludeFromCodeCoverage]
		protected OraConstructorSpec(PlainAtom node) : base(node) { }

		[ExcludeFromCodeCoverage]
		protected override int AstType => OraConstants.ConstructorSpec;


		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// Slot indexes follow declaration order from 0 to 11, matching SlotCount. Optional
			// members fill through Option.Fill (for example index 5 with an empty OutDefinition),
			// and required ones fill through slot.Fill.
			switch (index)
			{
				case 0: return Final.Fill(ref slot);
				case 1: return Instantiable.Fill(ref slot);
				case 2: return slot.Fill(Constructor);
				case 3: return slot.Fill(Function);
				case 4: return slot.Fill(DataType);
				case 5: return OutDefinition.Fill(ref slot);
				case 6: return slot.Fill(Return);
				case 7: return slot.Fill(Self);
				case 8: return slot.Fill(Aas);
				case 9: return slot.Fill(Result);
				case 10: return IsAs.Fill(ref slot);
				case 11: return Body.Fill(ref slot);
				default:
					// Any index outside 0..11, such as 12 or -1, ends here.
					throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 12;

		/// <summary>
		/// Supplies error nodes and builders for this type to the generic Factory machinery.
		/// </summary>
		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraConstructorSpec, Builder>
		{
			protected override OraConstructorSpec CreateErrorNode(ref LocationInfo location)
			{
				return new OraConstructorSpec(ref location);
			}

			protected override OraConstructorSpec CreateErrorNode(AST.Sequence<PlainAtom> text)
			{
				return new OraConstructorSpec(text);
			}

			public override Builder CreateBuilder(OraConstructorSpec node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage]
		public new static Factory<OraConstructorSpec, Builder> Factory => factory ?? (factory = new NodeFactory());

		/// <summary>
		/// Exported through MEF as an ISerializerDelegate so it can be discovered; Key ties
		/// serialized data to this type.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraConstructorSpec>
		{
			public override long Key => uniqueKey;

			/// <summary>
			/// Write order must match the read order in CreateObject exactly. Optional members go
			/// through Option.Serialize and required ones through ctx.Write.
			/// </summary>
			protected override void WriteChildren(OraConstructorSpec node, SerializerContext ctx)
			{
				node.Final.Serialize(ctx);
				node.Instantiable.Serialize(ctx);
				ctx.Write(node.Constructor);
				ctx.Write(node.Function);
				ctx.Write(node.DataType);
				node.OutDefinition.Serialize(ctx);
				ctx.Write(node.Return);
				ctx.Write(node.Self);
				ctx.Write(node.Aas);
				ctx.Write(node.Result);
				node.IsAs.Serialize(ctx);
				node.Body.Serialize(ctx);
			}

			protected override OraConstructorSpec CreateObject(SerializerContext ctx)
			{
				// Reads members in the order WriteChildren wrote them and uses the filler
				// constructor, so deserialized nodes bypass MemberValidation.
				return new OraConstructorSpec(Option<SqlKeyword>.Read(ctx), Option<SqlKeyword>.Read(ctx), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlDataType)ctx.Read(), Option<OraConstructorSpecOutDefinition>.Read(ctx), (SqlKeyword)ctx.Read(), (OraKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), (SqlKeyword)ctx.Read(), Option<OraIsAsKeyword>.Read(ctx), Option<OraPlProceduralSourceBody>.Read(ctx), 0);
			}
		}
		/// <summary>
		/// Returned by Serializer.Key.
		/// </summary>
		const long uniqueKey = 639276723778995154L;
		#endregion
		#region Copier
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraConstructorSpec>
		{
			/// <summary>
			/// Records only whether FINAL is present: null when the origin lacks it, true when the
			/// origin has it. The keyword itself is produced again in Copy.
			/// </summary>
			bool? final; // [0.1]
			bool? instantiable; // [0.1]
			/// <summary>
			/// DataType is the only required member editable here; the fixed keywords come from
			/// Origin or from OraEmit.
			/// </summary>
			BB.Member<SqlDataType> dataType;
			BB.Member<OraConstructorSpecOutDefinition> outDefinition; // [0.1]
			/// <summary>
			/// A plain field rather than a Member, so it has no sub-builder and its setter calls
			/// SetModified directly.
			/// </summary>
			OraIsAsKeyword isAs; // [0.1]
			BB.Member<OraPlProceduralSourceBody> body; // [0.1]

			/// <summary>
			/// When an origin is given, optional members are taken only if present. Absent ones
			/// stay null, so BuildImpl keeps the origin's state for them.
			/// </summary>
			public Builder(OraConstructorSpec origin = null) : base(origin)
			{
				if (origin != null)
				{
					if (origin.Final.HasValue)
						this.final = origin.Final.HasValue;
					if (origin.Instantiable.HasValue)
						this.instantiable = origin.Instantiable.HasValue;
					this.dataType.Value = origin.DataType;
					if (origin.OutDefinition.HasValue)
						this.outDefinition.Value = origin.OutDefinition.Value;
					if (origin.IsAs.HasValue)
						this.isAs = origin.IsAs.Value;
					if (origin.Body.HasValue)
						this.body.Value = origin.Body.Value;
				}
			}

			public override int TypeId => OraConstants.ConstructorSpec;

			// [0.1] bool? Final
			public bool? Final 
			{
				get { return final; }
				set { final = value; SetModified(); }
			}
			// [0.1] bool? Instantiable
			public bool? Instantiable 
			{
				get { return instantiable; }
				set { instantiable = value; SetModified(); }
			}
			// SqlDataType DataType
			public SqlDataType DataType 
			{
				get { return dataType.Value; }
				// Rejects null immediately, unlike the OutDefinition and Body setters, which pass
				// any value to SetValue.
				set { dataType.SetValue(value ?? throw new ArgumentNullException("value", "DataType value can't be null."), this); }
			}
			public TBuilder GetDataTypeBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : SqlDataType
				where TBuilder : AST.BaseBuilder, IAstBuilder<TNode>
			{
				// GetBuilder works on the dataType member by ref, so the returned sub-builder is
				// stored in it and is later used through GetValue in BuildImpl.
				return ((BB.IBaseBuilder)this).GetBuilder(factory, ref dataType);
			}

			public void SetDataTypeBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : SqlDataType
			{
				dataType.SetBuilder(builder, this);
			}

			public MemberProxy<SqlDataType> GetDataTypeSlot()
			{
				// The ref-returning lambda lets the proxy read and write this builder's dataType
				// member in place.
				return CreateMemberProxy<Builder, SqlDataType>(this, builder => ref builder.dataType);
			}

			// [0.1] OraConstructorSpecOutDefinition OutDefinition
			public OraConstructorSpecOutDefinition OutDefinition 
			{
				get { return outDefinition.Value; }
				set { outDefinition.SetValue(value, this); }
			}
			public TBuilder GetOutDefinitionBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraConstructorSpecOutDefinition
				where TBuilder : AST.BaseBuilder, IAstBuilder<TNode>
			{
				return ((BB.IBaseBuilder)this).GetBuilder(factory, ref outDefinition);
			}

			/// <summary>
			/// Convenience overload that uses OraConstructorSpecOutDefinition's own factory.
			/// </summary>
			public OraConstructorSpecOutDefinition.Builder GetOutDefinitionBuilder()
			{
				return GetOutDefinitionBuilder(OraConstructorSpecOutDefinition.Factory);
			}

			public void SetOutDefinitionBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : OraConstructorSpecOutDefinition
			{
				outDefinition.SetBuilder(builder, this);
			}

			public MemberProxy<OraConstructorSpecOutDefinition> GetOutDefinitionSlot()
			{
				return CreateMemberProxy<Builder, OraConstructorSpecOutDefinition>(this, builder => ref builder.outDefinition);
			}

			// [0.1] OraIsAsKeyword IsAs
			public OraIsAsKeyword IsAs 
			{
				get { return isAs; }
				set { isAs = value; SetModified(); }
			}
			// [0.1] OraPlProceduralSourceBody Body
			public OraPlProceduralSourceBody Body 
			{
				get { return body.Value; }
				set { body.SetValue(value, this); }
			}
			public TBuilder GetBodyBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory)
				where TNode : OraPlProceduralSourceBody
				where TBuilder : AST.BaseBuilder, IAstBuilder<TNode>
			{
				return ((BB.IBaseBuilder)this).GetBuilder(factory, ref body);
			}

			public void SetBodyBuilder<TNode>(IAstBuilder<TNode> builder)
				where TNode : OraPlProceduralSourceBody
			{
				body.SetBuilder(builder, this);
			}

			public MemberProxy<OraPlProceduralSourceBody> GetBodySlot()
			{
				return CreateMemberProxy<Builder, OraPlProceduralSourceBody>(this, builder => ref builder.body);
			}

			/// <summary>
			/// With an origin, edits go through Copy so that unchanged members and the fixed
			/// keywords are kept. For outDefinition and body, a sub-builder's Build result wins
			/// over the stored Value; for example, after GetBodyBuilder the body comes from that
			/// builder.
			/// </summary>
			protected override OraConstructorSpec BuildImpl()
			{
				if (Origin != null)
				{
					return Origin.Copy(
						final: this.final,
						instantiable: this.instantiable,
						dataType: this.dataType.GetValue(),
						outDefinition: Option.New<OraConstructorSpecOutDefinition>(this.outDefinition.Builder?.Build() ?? this.outDefinition.Value), 
						isAs: this.isAs, 
						body: Option.New<OraPlProceduralSourceBody>(this.body.Builder?.Build() ?? this.body.Value), 
						trackerTokenSource: CopyTrackerToken
					);
				}

				// Without an origin a fresh node is emitted. A required member left unset surfaces
				// as ArgumentNullException, which is turned into a missing-member error.
				try
				{
					return OraEmit.Instance.ConstructorSpec(
						dataType: this.dataType.GetValue(),
						final: this.final,
						instantiable: this.instantiable,
						outDefinition: this.outDefinition.Builder?.Build() ?? this.outDefinition.Value, 
						isAs: this.isAs, 
						body: this.body.Builder?.Build() ?? this.body.Value, 
						comments: Comments
					);
				}
				catch (ArgumentNullException ae)
				{
					throw GetMissingMemberException(ae);
				}
			}
		}
		#endregion
	#region Variability
		/// <summary>
		/// Each argument left null keeps this node's current value. For final, true yields the
		/// Final keyword and false an empty option, so Copy(final: false) drops FINAL and keeps
		/// everything else.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public new OraConstructorSpec Copy(
			bool? final = null,
			bool? instantiable = null,
			SqlDataType dataType = null,
			Option<OraConstructorSpecOutDefinition>? outDefinition = null,
			Option<OraIsAsKeyword>? isAs = null,
			Option<OraPlProceduralSourceBody>? body = null,
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null
		)
		{
			var res = OraEmit.Instance.CreateConstructorSpec(
				final: final.HasValue ? (final.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Final : (Option<SqlKeyword>)Zenletia.Common.AST.Option.Empty) : this.Final, 
				instantiable: instantiable.HasValue ? (instantiable.Value ? (Option<SqlKeyword>)(SqlKeyword)AnsiSql.AST.Keyword.Instantiable : (Option<SqlKeyword>)Zenletia.Common.AST.Option.Empty) : this.Instantiable, 
				constructor: Constructor, 
				function: Function, 
				dataType: dataType ?? DataType, 
				outDefinition: outDefinition.HasValue ? outDefinition.Value : OutDefinition, 
				@return: Return, 
				self: Self, 
				aas: Aas, 
				result: Result, 
				isAs: isAs.HasValue ? isAs.Value : IsAs, 
				body: body.HasValue ? body.Value : Body
			);

			// Registers the copy with the tracker token source before returning it.
			TrackCopy(res, trackerTokenSource);
			return res;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(Zenletia.Common.Tools.ReplacerContext ctx)
		{
			// Passes every member, required and optional, through the replacer context and emits a
			// new node from the results.
			return OraEmit.Instance.CreateConstructorSpec(
				final: ctx.Apply(Final), 
				instantiable: ctx.Apply(Instantiable), 
				constructor: ctx.Apply(Constructor), 
				function: ctx.Apply(Function), 
				dataType: ctx.Apply(DataType), 
				outDefinition: ctx.Apply(OutDefinition), 
				@return: ctx.Apply(Return), 
				self: ctx.Apply(Self), 
				aas: ctx.Apply(Aas), 
				result: ctx.Apply(Result), 
				isAs: ctx.Apply(IsAs), 
				body: ctx.Apply(Body)
			);
		}
	#endregion
	#region LanguageServices
		[ExcludeFromCodeCoverage]
		public override LanguageServices Services => OraLanguageServices.Instance;
	#endregion
	}
}

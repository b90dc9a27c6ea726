/*
 * Immutable syntax-tree node with a single child, Handling, which holds either a keyword or an
 * OraAlterTypeCascadeClause. The validating constructors reject a Choice whose Value is null and
 * then chain to constructors that only store the value. The remaining constructors produce error
 * nodes from a location or raw text, and the NodeFactory uses two of them. The node exposes its
 * child as slot 0, rebuilds itself through OraEmit in Copy and Replace, and round-trips through
 * the exported Serializer. The nested Builder either copies an existing node or emits a new one.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	public class OraAlterTypeDependentHandling : SqlCompound
	{
		public readonly Choice<OraKeyword, OraAlterTypeCascadeClause> Handling;

		public const string NodeName = "AlterTypeDependentHandling";

		/// <summary>
		/// Every constructor reads this field, so OraLanguageServices.InitToken is evaluated before
		/// any node of this type is built.
		/// </summary>
		static readonly Nil InitToken = OraLanguageServices.InitToken;

		/// <summary>
		/// Returns true or throws, so it can run inside a constructor initialiser as
		/// `MemberValidation(h) ? h : default`. That is the only place a check can run before
		/// chaining to another constructor, and the `default` branch is never taken.
		/// </summary>
		[ExcludeFromCodeCoverage]
		static bool MemberValidation(Choice<OraKeyword, OraAlterTypeCascadeClause> handling)
		{
			if (handling.Value == null)
				throw new ArgumentNullException("Handling", "OraAlterTypeDependentHandling must not contain null members."); 
			return true;
		}

		#region Constructors

		[ExcludeFromCodeCoverage]
		internal OraAlterTypeDependentHandling(Choice<OraKeyword, OraAlterTypeCascadeClause> handling) : this(MemberValidation(handling) ? handling : default, 0) { }

		[ExcludeFromCodeCoverage]
		protected OraAlterTypeDependentHandling(Choice<OraKeyword, OraAlterTypeCascadeClause> handling, int __filler)
		: base(0)
		{
			_ = InitToken;

			Handling = handling;
		}

		[ExcludeFromCodeCoverage]
		protected OraAlterTypeDependentHandling(ref LocationInfo locationInfo, Choice<OraKeyword, OraAlterTypeCascadeClause> handling)
		: base(ref locationInfo, false)
		{
			_ = InitToken;

			Handling = handling;
		}

		[ExcludeFromCodeCoverage]
		internal OraAlterTypeDependentHandling(Choice<OraKeyword, OraAlterTypeCascadeClause> handling, ref LocationInfo locationInfo)
		: this(ref locationInfo, MemberValidation(handling) ? handling : default)
		{ }

		[ExcludeFromCodeCoverage]
		protected OraAlterTypeDependentHandling(ref LocationInfo locationInfo, bool isError)
		: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal OraAlterTypeDependentHandling(Sequence<PlainAtom> text)
		: base(text)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal OraAlterTypeDependentHandling(ref LocationInfo locationInfo)
		: base(ref locationInfo, true)
		{
			_ = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected OraAlterTypeDependentHandling(PlainAtom node)
		: base(node)
		{
			_ = InitToken;
		}

		#endregion

		#region NodeInfo

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return OraConstants.AlterTypeDependentHandling;
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				// Index 0 is the only child, which matches SlotCount of 1. Any other index throws.
				case 0: return Handling.Fill(ref slot);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount
		{
			get
			{
				return 1;
			}
		}

		#endregion

		#region Factory

		[ExcludeFromCodeCoverage]
		public static Factory<OraAlterTypeDependentHandling, Builder> Factory
		{
			get
			{
				// The factory is created lazily on the first access and reused after that.
				return factory ?? (factory = new NodeFactory());
			}
		}
		private static NodeFactory factory = null;

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraAlterTypeDependentHandling, Builder>
		{
			protected override OraAlterTypeDependentHandling CreateErrorNode(ref LocationInfo location)
			{
				return new OraAlterTypeDependentHandling(ref location);
			}

			protected override OraAlterTypeDependentHandling CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraAlterTypeDependentHandling(text);
			}

			public override Builder CreateBuilder(OraAlterTypeDependentHandling node)
			{
				return new Builder(node);
			}
		}

		#endregion 

		#region Copy-on-write

		[ExcludeFromCodeCoverage]
		public OraAlterTypeDependentHandling Copy(Choice<OraKeyword, OraAlterTypeCascadeClause> handling = default(Choice<OraKeyword, OraAlterTypeCascadeClause>), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A handling whose Kind is 0, such as the omitted argument's default, keeps this
			// node's Handling. Any other Kind replaces it.
			var instance = OraEmit.Instance.CreateAlterTypeDependentHandling(handling.Kind == 0 ? this.Handling : handling);
			TrackCopy(instance, trackerTokenSource);
			return instance;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			// Rebuilds the node with the replacer applied to its single child.
			var instance = OraEmit.Instance.CreateAlterTypeDependentHandling(ctx.Apply<OraKeyword, OraAlterTypeCascadeClause>(this.Handling));
			return instance;
		}

		#endregion

		#region ILanguageServicesOwner 

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			get
			{
				return OraLanguageServices.Instance;
			}
		} 

		#endregion

		#region ISerializable

		[ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraAlterTypeDependentHandling>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			protected override void WriteChildren(OraAlterTypeDependentHandling node, SerializerContext ctx)
			{
				node.Handling.Serialize(ctx);
			}

			protected override OraAlterTypeDependentHandling CreateObject(SerializerContext ctx)
			{
				// Reads the child in the order WriteChildren wrote it, and uses the filler
				// constructor, so deserialized values skip MemberValidation.
				return new OraAlterTypeDependentHandling(Zenletia.Common.AST.Choice<OraKeyword, OraAlterTypeCascadeClause>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Returned as this serializer's Key.
		/// </summary>
		const long uniqueKey = 639276723778312716;
		#endregion 

		#region Builder

		[ExcludeFromCodeCoverage]
		public new class Builder : CompoundBuilder<OraAlterTypeDependentHandling>
		{
			/// <summary>
			/// When set, this sub-builder's result takes precedence over the handling field in
			/// BuildImpl.
			/// </summary>
			ChoiceBuilder<OraKeyword, OraAlterTypeCascadeClause> handlingBuilder;
			Choice<OraKeyword, OraAlterTypeCascadeClause> handling;

			public Builder(OraAlterTypeDependentHandling origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					this.handling = origin.Handling;
				}
			}

			public override int TypeId
			{
				get
				{
					return OraConstants.AlterTypeDependentHandling;
				}
			}

			public ChoiceBuilder<OraKeyword, OraAlterTypeCascadeClause> HandlingBuilder
			{
				get
				{
					// Created on first use and seeded from the current handling value.
					return handlingBuilder ?? (handlingBuilder = CreateChoiceBuilder(handling));
				}
			}

			public Choice<OraKeyword, OraAlterTypeCascadeClause> Handling
			{
				get
				{
					return handling;
				}
				set
				{
					// A null value is rejected only for builders that have no origin node.
					if (this.Origin == null && value.Value == null)
						throw new ArgumentNullException(nameof(value), "Handling value can't be null."); 
					handling = value;
					SetModified();
					// Dropping the sub-builder makes the value just assigned win in BuildImpl
					// instead of a stale builder result.
					handlingBuilder = null;
				}
			}

			protected override OraAlterTypeDependentHandling BuildImpl()
			{
				if (Origin != null)
				{
					var origin = Origin;
					// The built value is also stored back into handling, and Copy keeps the
					// origin's Handling if its Kind is 0.
					var copy = handlingBuilder != null ? (handling = handlingBuilder.Build()): handling;
					return origin.Copy( handling: copy, trackerTokenSource: CopyTrackerToken);
				}
				else
				{
					try
					{
						var emit = OraEmit.Instance;
						var arg0 = handlingBuilder != null ? (handling = handlingBuilder.Build()): handling;
						return emit.AlterTypeDependentHandling( arg0);
					}
					catch (ArgumentNullException ex)
					{
						// A null member rejected by validation surfaces as the builder's
						// missing-member exception.
						throw GetMissingMemberException(ex);
					}
				}
			}
		}

		#endregion
	}
}

/*
 * Represents a node that holds one comma-separated sequence of TdOption items. It supports
 * validated construction, slot access for tree walks, copying, replacement, serialization and an
 * editable Builder. Normal construction checks the sequence with MemberValidation before the
 * protected constructor stores it. Deserialization and error recovery use overloads that skip that
 * check. The stored field is readonly, so Copy, Replace and the Builder all make a new node
 * through TdEmit.Instance. The Serializer writes and reads the single child at the same position,
 * so a node round-trips.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.Testbed.Contracts;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

#pragma warning disable 3006

namespace Miberia.T12Data.Sql.Ast
{
	public class TdModifyUserFirstOptions : TdCompound
	{
		/// <summary>
		/// The only child. It is readonly, so any change means building a new node through Copy,
		/// Replace or Builder.
		/// </summary>
		public readonly Zenletia.Common.AST.Sequence<TdOption, Miberia.AnsiSql.AST.SqlComma> ModifyUserFirstOptions;
		/// <summary>
		/// MemberValidation uses this as the parameter name of its ArgumentNullException.
		/// </summary>
		public const string NodeName = "ModifyUserFirstOptions";
		/// <summary>
		/// The cached instance behind the Factory property, created on first access.
		/// </summary>
		static NodeFactory factory;
		/// <summary>
		/// Returned as the Serializer's Key, which ties serialized data back to this node type.
		/// </summary>
		const long uniqueKey = 639276723624428219L;

		/// <summary>
		/// MemberValidation runs inside the chained call, so a null sequence throws before anything
		/// is stored. The ternary always yields the argument, because MemberValidation either
		/// returns true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdModifyUserFirstOptions(Zenletia.Common.AST.Sequence<TdOption, Miberia.AnsiSql.AST.SqlComma> modifyUserFirstOptions)
					: this(MemberValidation(modifyUserFirstOptions) ? modifyUserFirstOptions : default(Sequence<TdOption, SqlComma>), 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Zenletia.Common.AST.Sequence<TdOption, Miberia.AnsiSql.AST.SqlComma> modifyUserFirstOptions)
		{
			// A null sequence maps to NodeName, so the exception names the node and not a separate
			// member.
			string __missingMemberOrDefault = modifyUserFirstOptions == null ? NodeName : null;
			if (__missingMemberOrDefault != null)
			{
				throw new System.ArgumentNullException(__missingMemberOrDefault, "TdModifyUserFirstOptions must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int __filler only tells this unvalidated overload apart from the internal one.
		/// Serializer.CreateObject calls it with 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdModifyUserFirstOptions(Zenletia.Common.AST.Sequence<TdOption, Miberia.AnsiSql.AST.SqlComma> modifyUserFirstOptions, int __filler)
					: base(0)
		{
			this.ModifyUserFirstOptions = modifyUserFirstOptions;
		}

		/// <summary>
		/// Same null check as the first constructor, but this one keeps the given source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdModifyUserFirstOptions(Zenletia.Common.AST.Sequence<TdOption, Miberia.AnsiSql.AST.SqlComma> modifyUserFirstOptions, ref LocationInfo locationInfo)
					: this(ref locationInfo, MemberValidation(modifyUserFirstOptions) ? modifyUserFirstOptions : default(Sequence<TdOption, SqlComma>))
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdModifyUserFirstOptions(ref LocationInfo locationInfo, Zenletia.Common.AST.Sequence<TdOption, Miberia.AnsiSql.AST.SqlComma> modifyUserFirstOptions)
					: base(ref locationInfo, false)
		{
			this.ModifyUserFirstOptions = modifyUserFirstOptions;
		}

		/// <summary>
		/// Passes isError through and leaves the child unset.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdModifyUserFirstOptions(ref LocationInfo locationInfo, bool isError)
					: base(ref locationInfo, isError)
		{
		}

		/// <summary>
		/// Error node built from raw text atoms. NodeFactory uses it, so ModifyUserFirstOptions
		/// stays null in that case.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdModifyUserFirstOptions(Sequence<PlainAtom> text)
					: base(text)
		{
		}

		/// <summary>
		/// Passes true as isError. NodeFactory uses this for location-based error nodes, and the
		/// child stays null.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdModifyUserFirstOptions(ref LocationInfo locationInfo)
					: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdModifyUserFirstOptions(PlainAtom node)
					: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdConstants.ModifyUserFirstOptions;
			}
		}

		/// <summary>
		/// Index 0 is the only valid slot, matching SlotCount of 1. Any other index throws
		/// ArgumentException. The sequence fills the slot itself.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
				{
					return this.ModifyUserFirstOptions.Fill(ref slot);
				}
				default:
				{
					throw new System.ArgumentException("Index out of bounds");
				}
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

		/// <summary>
		/// Creates the NodeFactory on first read and returns the cached one after that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdModifyUserFirstOptions, TdModifyUserFirstOptions.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new TdModifyUserFirstOptions.NodeFactory());
			}
		}

		/// <summary>
		/// A null (default) argument keeps this node's sequence through ??, so Copy() with no
		/// arguments duplicates the node. TrackCopy then links the copy to this node through the
		/// optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdModifyUserFirstOptions Copy(Zenletia.Common.AST.Sequence<TdOption, Miberia.AnsiSql.AST.SqlComma> modifyUserFirstOptions = default(Sequence<TdOption, SqlComma>), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdModifyUserFirstOptions __Copy = TdEmit.Instance.CreateModifyUserFirstOptions(modifyUserFirstOptions ?? this.ModifyUserFirstOptions);
			this.TrackCopy(__Copy, trackerTokenSource);
			return __Copy;
		}

		/// <summary>
		/// Applies the replacer context to the child and emits a fresh node around the result.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateModifyUserFirstOptions(ctx.Apply(this.ModifyUserFirstOptions));
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdModifyUserFirstOptions, TdModifyUserFirstOptions.Builder>
		{
			protected override TdModifyUserFirstOptions CreateErrorNode(ref LocationInfo location)
			{
				return new TdModifyUserFirstOptions(ref location);
			}

			protected override TdModifyUserFirstOptions CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdModifyUserFirstOptions(text);
			}

			public override TdModifyUserFirstOptions.Builder CreateBuilder(TdModifyUserFirstOptions node)
			{
				return new TdModifyUserFirstOptions.Builder(node);
			}
		}

		/// <summary>
		/// Exported as ISerializerDelegate so composition can discover it.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdModifyUserFirstOptions>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// Writes the single child. CreateObject must read it back at the same position.
			/// </summary>
			protected override void WriteChildren(TdModifyUserFirstOptions node, SerializerContext ctx)
			{
				node.ModifyUserFirstOptions.Serialize<TdOption, Miberia.AnsiSql.AST.SqlComma>(ctx);
			}

			protected override TdModifyUserFirstOptions CreateObject(SerializerContext ctx)
			{
				// Uses the filler overload, so data read back is not passed through
				// MemberValidation.
				return new TdModifyUserFirstOptions(Sequence<TdOption, SqlComma>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdModifyUserFirstOptions>
		{
			/// <summary>
			/// Plain sequence value, seeded from the origin. It is used only when no sequence
			/// builder exists.
			/// </summary>
			private Zenletia.Common.AST.Sequence<TdOption, Miberia.AnsiSql.AST.SqlComma> modifyUserFirstOptions;
			private SequenceBuilder<TdOption, Miberia.AnsiSql.AST.SqlComma> modifyUserFirstOptionsBuilder;

			public Builder(TdModifyUserFirstOptions origin = null)
								: base(origin)
			{
				if (origin != null)
				{
					this.modifyUserFirstOptions = origin.ModifyUserFirstOptions;
				}
			}

			public override int TypeId
			{
				get
				{
					return TdConstants.ModifyUserFirstOptions;
				}
			}

			/// <summary>
			/// Created on first access from the current sequence. Once it exists, its Build result
			/// takes precedence in BuildImpl.
			/// </summary>
			public SequenceBuilder<TdOption, Miberia.AnsiSql.AST.SqlComma> ModifyUserFirstOptionsBuilder
			{
				get
				{
					return this.modifyUserFirstOptionsBuilder ?? (this.modifyUserFirstOptionsBuilder = this.CreateSequenceBuilder<TdOption, Miberia.AnsiSql.AST.SqlComma>(modifyUserFirstOptions));
				}
			}

			public Zenletia.Common.AST.Sequence<TdOption, Miberia.AnsiSql.AST.SqlComma> ModifyUserFirstOptions
			{
				get
				{
					return this.modifyUserFirstOptions;
				}

				set
				{
					// Replacing the sequence clears the sequence builder. Edits made through an
					// earlier ModifyUserFirstOptionsBuilder are discarded.
					this.modifyUserFirstOptions = value;
					this.SetModified();
					this.modifyUserFirstOptionsBuilder = null;
				}
			}

			/// <summary>
			/// The sequence builder's result wins over the plain field. With an origin, the node is
			/// made through Copy so TrackCopy records it, and if both values are null, Copy keeps
			/// the origin's sequence. Without an origin, TdEmit.Instance builds the node, and an
			/// ArgumentNullException becomes the base class's missing-member exception.
			/// </summary>
			protected override TdModifyUserFirstOptions BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.modifyUserFirstOptionsBuilder?.Build() ?? this.modifyUserFirstOptions, this.CopyTrackerToken);
				}
				else
				{
					try
					{
						return TdEmit.Instance.ModifyUserFirstOptions(this.modifyUserFirstOptionsBuilder?.Build() ?? this.modifyUserFirstOptions);
					}
					catch(System.ArgumentNullException __e)
					{
						throw base.GetMissingMemberException(__e);
					}
				}
			}
		}
	}
}

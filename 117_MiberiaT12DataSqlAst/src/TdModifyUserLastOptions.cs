/*
 * Represents a node that holds a single comma-separated sequence of TdOption items. It has
 * validated and unvalidated constructors, one tree slot, Copy and Replace, a serializer and a
 * Builder. Public paths pass the sequence through MemberValidation, which throws on null. The
 * serializer and the error-node constructors bypass that check. Every change produces a new node
 * from TdEmit.Instance, because the stored field is readonly. The serializer writes the sequence
 * and reads it back in the same position.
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
	public class TdModifyUserLastOptions : TdCompound
	{
		/// <summary>
		/// Sole child. It is never reassigned after construction, and it stays null on error nodes.
		/// </summary>
		public readonly Zenletia.Common.AST.Sequence<TdOption, Miberia.AnsiSql.AST.SqlComma> ModifyUserLastOptions;
		/// <summary>
		/// Serves as the parameter name when MemberValidation rejects a null sequence.
		/// </summary>
		public const string NodeName = "ModifyUserLastOptions";
		/// <summary>
		/// Backing field for Factory, filled on its first read.
		/// </summary>
		static NodeFactory factory;
		/// <summary>
		/// Exposed as the Serializer's Key to identify this node type in serialized data.
		/// </summary>
		const long uniqueKey = 639276723624429164L;

		/// <summary>
		/// MemberValidation runs as part of the this(...) call, so a null argument throws before
		/// the field is set. The ternary never takes its default branch, since the check returns
		/// true or throws.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdModifyUserLastOptions(Zenletia.Common.AST.Sequence<TdOption, Miberia.AnsiSql.AST.SqlComma> modifyUserLastOptions)
					: this(MemberValidation(modifyUserLastOptions) ? modifyUserLastOptions : default(Sequence<TdOption, SqlComma>), 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(Zenletia.Common.AST.Sequence<TdOption, Miberia.AnsiSql.AST.SqlComma> modifyUserLastOptions)
		{
			// Null yields NodeName as the name of the missing member. Any non-null sequence,
			// including an empty one, passes.
			string __missingMemberOrDefault = modifyUserLastOptions == null ? NodeName : null;
			if (__missingMemberOrDefault != null)
			{
				throw new System.ArgumentNullException(__missingMemberOrDefault, "TdModifyUserLastOptions must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// Unvalidated overload, told apart from the internal one only by __filler. The Serializer
		/// passes 0.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected TdModifyUserLastOptions(Zenletia.Common.AST.Sequence<TdOption, Miberia.AnsiSql.AST.SqlComma> modifyUserLastOptions, int __filler)
					: base(0)
		{
			this.ModifyUserLastOptions = modifyUserLastOptions;
		}

		/// <summary>
		/// Validates like the first constructor and also records the source location.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal TdModifyUserLastOptions(Zenletia.Common.AST.Sequence<TdOption, Miberia.AnsiSql.AST.SqlComma> modifyUserLastOptions, ref LocationInfo locationInfo)
					: this(ref locationInfo, MemberValidation(modifyUserLastOptions) ? modifyUserLastOptions : default(Sequence<TdOption, SqlComma>))
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdModifyUserLastOptions(ref LocationInfo locationInfo, Zenletia.Common.AST.Sequence<TdOption, Miberia.AnsiSql.AST.SqlComma> modifyUserLastOptions)
					: base(ref locationInfo, false)
		{
			this.ModifyUserLastOptions = modifyUserLastOptions;
		}

		[ExcludeFromCodeCoverage]
		protected TdModifyUserLastOptions(ref LocationInfo locationInfo, bool isError)
					: base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal TdModifyUserLastOptions(Sequence<PlainAtom> text)
					: base(text)
		{
		}

		/// <summary>
		/// Marks the node as an error through base(..., true) and leaves the sequence null.
		/// NodeFactory uses this constructor.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected internal TdModifyUserLastOptions(ref LocationInfo locationInfo)
					: base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage]
		protected TdModifyUserLastOptions(PlainAtom node)
					: base(node)
		{
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType
		{
			get
			{
				return TdConstants.ModifyUserLastOptions;
			}
		}

		/// <summary>
		/// Slot 0 is the sequence, filled by the sequence itself. Every other index throws,
		/// consistent with SlotCount returning 1.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
				{
					return this.ModifyUserLastOptions.Fill(ref slot);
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
		/// The static factory is built once on demand and reused after that.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public static Factory<TdModifyUserLastOptions, TdModifyUserLastOptions.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new TdModifyUserLastOptions.NodeFactory());
			}
		}

		/// <summary>
		/// Passing null, or nothing, reuses the current sequence because of ??. So a copy can never
		/// clear it. The copy is registered with TrackCopy using the optional token source.
		/// </summary>
		[ExcludeFromCodeCoverage]
		public TdModifyUserLastOptions Copy(Zenletia.Common.AST.Sequence<TdOption, Miberia.AnsiSql.AST.SqlComma> modifyUserLastOptions = default(Sequence<TdOption, SqlComma>), ICopyTrackerTokenSource trackerTokenSource = null)
		{
			TdModifyUserLastOptions __Copy = TdEmit.Instance.CreateModifyUserLastOptions(modifyUserLastOptions ?? this.ModifyUserLastOptions);
			this.TrackCopy(__Copy, trackerTokenSource);
			return __Copy;
		}

		/// <summary>
		/// Rebuilds the node from the replacer's result for the child sequence.
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return TdEmit.Instance.CreateModifyUserLastOptions(ctx.Apply(this.ModifyUserLastOptions));
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<TdModifyUserLastOptions, TdModifyUserLastOptions.Builder>
		{
			protected override TdModifyUserLastOptions CreateErrorNode(ref LocationInfo location)
			{
				return new TdModifyUserLastOptions(ref location);
			}

			protected override TdModifyUserLastOptions CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TdModifyUserLastOptions(text);
			}

			public override TdModifyUserLastOptions.Builder CreateBuilder(TdModifyUserLastOptions node)
			{
				return new TdModifyUserLastOptions.Builder(node);
			}
		}

		/// <summary>
		/// The Export attribute registers this serializer as an ISerializerDelegate for
		/// composition.
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<TdModifyUserLastOptions>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// The sequence is the only child written. CreateObject reads it back in the same
			/// position.
			/// </summary>
			protected override void WriteChildren(TdModifyUserLastOptions node, SerializerContext ctx)
			{
				node.ModifyUserLastOptions.Serialize<TdOption, Miberia.AnsiSql.AST.SqlComma>(ctx);
			}

			protected override TdModifyUserLastOptions CreateObject(SerializerContext ctx)
			{
				// Rebuilds through the filler constructor, without MemberValidation.
				return new TdModifyUserLastOptions(Sequence<TdOption, SqlComma>.Read(ctx), 0);
			}
		}

		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<TdModifyUserLastOptions>
		{
			/// <summary>
			/// Starts as the origin's sequence, or null without an origin.
			/// </summary>
			private Zenletia.Common.AST.Sequence<TdOption, Miberia.AnsiSql.AST.SqlComma> modifyUserLastOptions;
			private SequenceBuilder<TdOption, Miberia.AnsiSql.AST.SqlComma> modifyUserLastOptionsBuilder;

			public Builder(TdModifyUserLastOptions origin = null)
								: base(origin)
			{
				if (origin != null)
				{
					this.modifyUserLastOptions = origin.ModifyUserLastOptions;
				}
			}

			public override int TypeId
			{
				get
				{
					return TdConstants.ModifyUserLastOptions;
				}
			}

			/// <summary>
			/// Lazily wraps the current sequence in a SequenceBuilder. When one exists, BuildImpl
			/// prefers it.
			/// </summary>
			public SequenceBuilder<TdOption, Miberia.AnsiSql.AST.SqlComma> ModifyUserLastOptionsBuilder
			{
				get
				{
					return this.modifyUserLastOptionsBuilder ?? (this.modifyUserLastOptionsBuilder = this.CreateSequenceBuilder<TdOption, Miberia.AnsiSql.AST.SqlComma>(modifyUserLastOptions));
				}
			}

			public Zenletia.Common.AST.Sequence<TdOption, Miberia.AnsiSql.AST.SqlComma> ModifyUserLastOptions
			{
				get
				{
					return this.modifyUserLastOptions;
				}

				set
				{
					// Setting a new sequence discards any sequence builder, so earlier edits made
					// through it are lost.
					this.modifyUserLastOptions = value;
					this.SetModified();
					this.modifyUserLastOptionsBuilder = null;
				}
			}

			/// <summary>
			/// Precedence is: sequence builder result, then plain field, then, through Copy, the
			/// origin's own sequence. With no origin the node comes from TdEmit.Instance, and a
			/// missing sequence surfaces as the base missing-member exception instead of
			/// ArgumentNullException.
			/// </summary>
			protected override TdModifyUserLastOptions BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(this.modifyUserLastOptionsBuilder?.Build() ?? this.modifyUserLastOptions, this.CopyTrackerToken);
				}
				else
				{
					try
					{
						return TdEmit.Instance.ModifyUserLastOptions(this.modifyUserLastOptionsBuilder?.Build() ?? this.modifyUserLastOptions);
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

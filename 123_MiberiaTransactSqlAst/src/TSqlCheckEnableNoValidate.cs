/*
 * Models a T-SQL compound node made of a keyword and an identifier, both required, as an immutable
 * syntax-tree element. The internal constructors check both members through MemberValidation and
 * then chain to protected constructors that only assign them. The nested Serializer writes and
 * reads the two children in slot order. The nested Builder edits only NoValidate and builds either
 * by copying its origin node or through TSqlEmit. Error nodes made by NodeFactory leave both
 * members null.
 */
namespace Miberia.Transact.Sql.Ast
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using System.ComponentModel.Composition;
	using Zenletia.Common.Tools;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Miberia.AnsiSql.AST;

	/// <summary>
	/// <para>
	/// +---------------------+--------------+--------+
	/// | Name                | Type         | Common |
	/// +---------------------+--------------+--------+
	/// | Enable              | SqlKeyword   | False  |
	/// | NoValidate          | SqlIdent     | False  |
	/// +---------------------+--------------+--------+
	/// </para>
	/// </summary>
	public class TSqlCheckEnableNoValidate: TSqlCompound
	{
		/// <summary>
		/// The validating constructors require both fields to be non-null; the error-node
		/// constructors leave both unset.
		/// </summary>
		public readonly SqlKeyword Enable;
		public readonly SqlIdent NoValidate;
		public const string NodeName = "CheckEnableNoValidate";

		private static NodeFactory factory;

		/// <summary>
		/// The serializer reports this constant as its Key.
		/// </summary>
		private const long uniqueKey = 639286237417962960;

		/// <summary>
		/// The conditional runs MemberValidation first, which either throws or returns true, so
		/// enable passes through unchanged; the trailing 0 picks the protected constructor that
		/// only assigns.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		internal TSqlCheckEnableNoValidate(SqlKeyword enable, SqlIdent noValidate): 
				this(MemberValidation(enable, noValidate) ? enable: null, noValidate, 0)
		{
		}

		[ExcludeFromCodeCoverage()]
		private static bool MemberValidation(SqlKeyword enable, SqlIdent noValidate)
		{
			// Members are checked in slot order, so if both are null the ArgumentNullException
			// names "Enable".
			string __memberName =
				enable == null ? "Enable":
				       (noValidate == null ? "NoValidate":
                        null);
			if (__memberName != null)
			{
				throw new System.ArgumentNullException(__memberName, "TSqlCheckEnableNoValidate must not contain null members.");
			}

			return true;
		}

		/// <summary>
		/// Assigns with no null check; reached after MemberValidation, or straight from
		/// Serializer.CreateObject.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected TSqlCheckEnableNoValidate(SqlKeyword enable, SqlIdent noValidate, int __filler): base(0)
		{
			this.Enable = enable;
			this.NoValidate = noValidate;
		}

		[ExcludeFromCodeCoverage()]
		internal TSqlCheckEnableNoValidate(SqlKeyword enable, SqlIdent noValidate, ref LocationInfo locationInfo): 
				this(ref locationInfo, 
				              (MemberValidation(enable, noValidate))? (enable): (null), 
				              noValidate)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected TSqlCheckEnableNoValidate(ref LocationInfo locationInfo, SqlKeyword enable, SqlIdent noValidate): base(ref locationInfo, false)
		{
			this.Enable = enable;
			this.NoValidate = noValidate;
		}

		/// <summary>
		/// The error-node constructors below set no members, so Enable and NoValidate stay null;
		/// the location and text forms pass true or the given flag to the base as the error state.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected TSqlCheckEnableNoValidate(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected internal TSqlCheckEnableNoValidate(Sequence<PlainAtom> text): base(text)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected internal TSqlCheckEnableNoValidate(ref LocationInfo locationInfo): base(ref locationInfo, true)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected TSqlCheckEnableNoValidate(PlainAtom node): base(node)
		{
		}

		[ExcludeFromCodeCoverage()]
		protected override int AstType
		{
			get
			{
				return TSqlConstants.CheckEnableNoValidate;
			}
		}

		/// <summary>
		/// Index 0 maps to Enable and index 1 to NoValidate, matching SlotCount 2; any other index
		/// throws.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override int GetSlot(int index, ref Slot slot)
		{
			if (index == 0)
			{
				return slot.Fill(this.Enable);
			}

			if (index == 1)
			{
				return slot.Fill(this.NoValidate);
			}

			throw new System.ArgumentException("Index out of bounds");
		}

		[ExcludeFromCodeCoverage()]
		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

		/// <summary>
		/// The NodeFactory is created on first access and then reused.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public static Factory<TSqlCheckEnableNoValidate, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}

		/// <summary>
		/// Enable is always kept; NoValidate is replaced only when a non-null value is given, so
		/// Copy() with no arguments yields a node with the same children, registered with
		/// TrackCopy.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		public TSqlCheckEnableNoValidate Copy(SqlIdent noValidate = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var copy = TSqlEmit.Instance.CreateCheckEnableNoValidate(
					this.Enable,
					noValidate == null ? this.NoValidate : noValidate);
			this.TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// Builds a new node from each child after the replacer context has been applied to it; the
		/// original node is not changed.
		/// </summary>
		[ExcludeFromCodeCoverage()]
		protected override Compound Replace(ReplacerContext context)
		{
			return TSqlEmit.Instance.CreateCheckEnableNoValidate(
					context.Apply(this.Enable),
					context.Apply(this.NoValidate));
		}

		[ExcludeFromCodeCoverage()]
		class NodeFactory : Factory<TSqlCheckEnableNoValidate, Builder>
		{
			protected override TSqlCheckEnableNoValidate CreateErrorNode(ref LocationInfo location)
			{
				return new TSqlCheckEnableNoValidate(ref location);
			}

			protected override TSqlCheckEnableNoValidate CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new TSqlCheckEnableNoValidate(text);
			}

			public override Builder CreateBuilder(TSqlCheckEnableNoValidate node)
			{
				return new Builder(node);
			}
		}

		[ExcludeFromCodeCoverage()]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<TSqlCheckEnableNoValidate>
		{
			public override long Key
			{
				get
				{
					return uniqueKey;
				}
			}

			/// <summary>
			/// Write order must match the Read order in CreateObject: Enable first, then
			/// NoValidate.
			/// </summary>
			protected override void WriteChildren(TSqlCheckEnableNoValidate node, SerializerContext context)
			{
				context.Write(node.Enable);
				context.Write(node.NoValidate);
			}

			/// <summary>
			/// Uses the unvalidated constructor, so deserialized members are assigned as read
			/// without a null check.
			/// </summary>
			protected override TSqlCheckEnableNoValidate CreateObject(SerializerContext context)
			{
				return new TSqlCheckEnableNoValidate(
						(SqlKeyword)(context.Read()),
						(SqlIdent)(context.Read()), 0);
			}
		}

		/// <summary>
		/// A builder class for TSqlCheckEnableNoValidate.
		/// </summary>		
		[ExcludeFromCodeCoverage()]
		public new class Builder: CompoundBuilder<TSqlCheckEnableNoValidate>
		{
			public override int TypeId
			{
				get
				{
					return TSqlConstants.CheckEnableNoValidate;
				}
			}

			/// <summary>
			/// The builder holds only NoValidate; Enable comes from the origin in Copy or from
			/// whatever TSqlEmit supplies.
			/// </summary>
			private SqlIdent noValidate;
			public SqlIdent NoValidate
			{
				get
				{
					return this.noValidate;
				}
				set
				{
					// Null is rejected only when there is no origin; with an origin, null reaches
					// Copy, which then keeps the origin's NoValidate.
					if (this.Origin == null && value == null)
					{
						throw new ArgumentNullException("value", "NoValidate value can't be null.");
					}

					this.noValidate = value;
					SetModified();
				}
			}

			public Builder(TSqlCheckEnableNoValidate origin = null): base(origin)
			{
				if (origin != null)
				{
					this.noValidate = origin.NoValidate;
				}
			}

			protected override TSqlCheckEnableNoValidate BuildImpl()
			{
				if (this.Origin != null)
				{
					return this.Origin.Copy(
						this.noValidate,
						this.CopyTrackerToken);
				}

				// Without an origin, a null NoValidate makes TSqlEmit throw ArgumentNullException,
				// which is turned into the builder's missing-member exception.
				try
				{
					return TSqlEmit.Instance.CheckEnableNoValidate(this.noValidate, this.Comments);
				}
				catch (ArgumentNullException __exception)
				{
					throw GetMissingMemberException(__exception);
				}
			}
		}
	}
}

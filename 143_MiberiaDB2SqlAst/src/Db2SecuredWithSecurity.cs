/*
 * Defines a syntax-tree node for a SECURED WITH clause: a DB2 keyword, a shared SQL keyword and a
 * security label name, stored in a fixed order. Slot access, the serializer and Replace all depend
 * on that order. Internal constructors reject null children, while protected ones skip the check
 * for deserialization and error nodes. Only the label name can be changed after construction,
 * through Copy's optional argument or the Builder. The Builder keeps the label in a Member slot
 * that can hold either a finished SqlName or a nested builder, and it resolves the slot with
 * GetValue when building.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.DB2.Sql.Ast
{
	public class Db2SecuredWithSecurity : Db2Compound
	{
		public readonly Db2Keyword SECURED;
		public readonly SqlKeyword With;
		public readonly SqlName SecurityLabelName;

		public const string NodeName = "SecuredWithSecurity";
		private static NodeFactory factory;

		/// <summary>
		/// Validation runs before the base constructor and throws on the first null member; the
		/// trailing 0 only chooses the overload without location.
		/// </summary>
		internal Db2SecuredWithSecurity(Db2Keyword sECURED, SqlKeyword @with, SqlName securityLabelName) : this((MemberValidation(sECURED, @with, securityLabelName) ? sECURED : null), @with, securityLabelName, 0)
		{
		}
		/// <summary>
		/// Checks in declaration order, so with sECURED present and both others null the exception
		/// names With.
		/// </summary>
		private static bool MemberValidation(Db2Keyword sECURED, SqlKeyword @with, SqlName securityLabelName)
		{
			string message = (sECURED == null) ? "SECURED" : ((@with == null) ? "With" : ((securityLabelName == null) ? "SecurityLabelName" : null));
			if (message != null)
				throw new System.ArgumentNullException(message, "Db2SecuredWithSecurity must not contain null members.");
			return true;
		}
		/// <summary>
		/// Stores children without checks; used by CreateObject after reading them back.
		/// </summary>
		protected Db2SecuredWithSecurity(Db2Keyword sECURED, SqlKeyword @with, SqlName securityLabelName, int __filler) : base(0)
		{
			SECURED = sECURED;
			With = @with;
			SecurityLabelName = securityLabelName;
		}

		internal Db2SecuredWithSecurity(Db2Keyword sECURED, SqlKeyword @with, SqlName securityLabelName, ref LocationInfo locationInfo) : this(ref locationInfo, (MemberValidation(sECURED, @with, securityLabelName) ? sECURED : null), @with, securityLabelName)
		{
		}
		protected Db2SecuredWithSecurity(ref LocationInfo locationInfo, Db2Keyword sECURED, SqlKeyword @with, SqlName securityLabelName) : base(ref locationInfo, false)
		{
			SECURED = sECURED;
			With = @with;
			SecurityLabelName = securityLabelName;
		}

		protected Db2SecuredWithSecurity(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		protected internal Db2SecuredWithSecurity(Sequence<PlainAtom> text) : base(text)
		{
		}

		/// <summary>
		/// Error node with location only: the error flag is true and all three fields are null.
		/// </summary>
		protected internal Db2SecuredWithSecurity(ref LocationInfo locationInfo) : base(ref locationInfo, true)
		{
		}

		protected Db2SecuredWithSecurity(PlainAtom node) : base(node)
		{
		}


		protected override int AstType
		{
			get
			{
				return Db2Constants.SecuredWithSecurity;
			}
		}

		/// <summary>
		/// Slot 0 is SECURED, 1 is With and 2 is SecurityLabelName; indices outside 0 to 2 throw.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					return slot.Fill(SECURED);
				case 1:
					return slot.Fill(With);
				case 2:
					return slot.Fill(SecurityLabelName);
			}
			throw new System.ArgumentException("Index out of bounds");
		}

		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}
		public static Factory<Db2SecuredWithSecurity, Db2SecuredWithSecurity.Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());
			}
		}
		/// <summary>
		/// A null securityLabelName keeps the current label through ??, so a null argument can't
		/// clear the label. SECURED and With are always taken from this node.
		/// </summary>
		public Db2SecuredWithSecurity Copy(SqlName securityLabelName = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var node = Db2Emit.Instance.CreateSecuredWithSecurity(
				sECURED: SECURED, 
				with: With, 
				securityLabelName: securityLabelName ?? SecurityLabelName);
			TrackCopy(node, trackerTokenSource);
			return node;
		}

		/// <summary>
		/// All three children go through ctx.Apply, so a replacement inside the label name yields a
		/// new parent node.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx)
		{
			return Db2Emit.Instance.CreateSecuredWithSecurity(
				ctx.Apply(SECURED), 
				ctx.Apply(With), 
				ctx.Apply(SecurityLabelName));
		}

		private class NodeFactory : Factory<Db2SecuredWithSecurity, Db2SecuredWithSecurity.Builder>
		{
			protected override Db2SecuredWithSecurity CreateErrorNode(ref LocationInfo location)
			{
				return new Db2SecuredWithSecurity(ref location);
			}
			protected override Db2SecuredWithSecurity CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new Db2SecuredWithSecurity(text);
			}
			public override Builder CreateBuilder(Db2SecuredWithSecurity node)
			{
				return new Builder(node);
			}
		}

		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<Db2SecuredWithSecurity>
		{
			private const System.Int64 uniqueKey = 639276723740467198;
			public override System.Int64 Key
			{
				get
				{
					return uniqueKey;
				}
			}
			protected override void WriteChildren(Db2SecuredWithSecurity node, SerializerContext ctx)
			{
				ctx.Write(node.SECURED);
				ctx.Write(node.With);
				ctx.Write(node.SecurityLabelName);
			}
			protected override Db2SecuredWithSecurity CreateObject(SerializerContext ctx)
			{
				// Reads the three children in the order WriteChildren wrote them; 0 selects the
				// constructor that skips validation.
				return new Db2SecuredWithSecurity(
					(Db2Keyword)ctx.Read(), 
					(SqlKeyword)ctx.Read(), 
					(SqlName)ctx.Read(), 
					0);
			}
		}

		public class Builder : CompoundBuilder<Db2SecuredWithSecurity>
		{
			/// <summary>
			/// Member slot for the label, holding either a finished value or a nested builder.
			/// Helper methods take it by ref so they change this field in place.
			/// </summary>
			private Member<SqlName> securityLabelName;

			public Builder(Db2SecuredWithSecurity origin = null) : base(origin)
			{
				if(origin != null)
				{
					// Copies the origin's label into the slot, so a build without edits passes the
					// same label to Copy.
					securityLabelName.Value = origin.SecurityLabelName;
				}
			}

			public override int TypeId
			{
				get
				{
					return Db2Constants.SecuredWithSecurity;
				}
			}

			public SqlName SecurityLabelName
			{
				get
				{
					return securityLabelName.Value;
				}
				set
				{
					// Null is rejected here, and the new value is recorded together with this
					// builder as owner.
					securityLabelName.SetValue(value ?? throw new System.ArgumentNullException("value", "SecurityLabelName value can't be null."), this);
				}
			}
			/// <summary>
			/// Returns a builder for the label made by the given factory, working on the slot
			/// through ref.
			/// </summary>
			public TBuilder GetSecurityLabelNameBuilder<TNode, TBuilder>(IBuilderFactory<TNode, TBuilder> factory) where TNode : SqlName where TBuilder : BaseBuilder, IAstBuilder<TNode>
			{
				return GetBuilder(factory, ref securityLabelName);
			}
			/// <summary>
			/// Stores a nested builder in the slot instead of a value, to be resolved by GetValue
			/// at build time.
			/// </summary>
			public void SetSecurityLabelNameBuilder<TNode>(IAstBuilder<TNode> builder) where TNode : SqlName
			{
				securityLabelName.SetBuilder(builder, this);
			}
			public MemberProxy<SqlName> GetSecurityLabelNameSlot()
			{
				// The lambda returns a ref to the builder's own field, so the proxy reads and
				// writes this slot directly.
				return CreateMemberProxy(this, m0 => ref m0.securityLabelName);
			}

			protected override Db2SecuredWithSecurity BuildImpl()
			{
				if(Origin != null)
				{
					// If GetValue yields null, Copy's ?? keeps the origin's label.
					return Origin.Copy(securityLabelName.GetValue(), CopyTrackerToken);
				}
				try
				{
					// With no origin, Db2Emit receives the resolved label and comments; an
					// ArgumentNullException, for example when no label was set, is rethrown as
					// this builder's missing-member exception.
					return Db2Emit.Instance.SecuredWithSecurity(
						securityLabelName: securityLabelName.GetValue(), 
						comments: Comments);
				}
				catch(System.ArgumentNullException e)
				{
					throw this.GetMissingMemberException(e);
				}
			}
		}
	}
}

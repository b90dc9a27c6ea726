/*
 * Defines a syntax-tree node holding a credential keyword and a value that is either a name or a
 * literal expression, together with its factory, serializer and builder. Public-facing
 * constructors check that no member is null before storing anything, while the filler constructor
 * skips that check and error-node constructors leave both members unset. GetSlot exposes the two
 * members by position, and Copy and Replace build new nodes through OraEmit instead of changing
 * this one. The Builder either copies an origin node with a new value or asks the emitter for a
 * fresh node from the value and its comments.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
	public class OraRecordSpecCredential : OraRecordSpecItem
	{
		public readonly OraKeyword Credential;
		/// <summary>
		/// The null check for this member looks at the choice's inner Value, so a choice with
		/// nothing selected counts as missing.
		/// </summary>
		public readonly Choice<SqlName,SqlLiteralExpr> Value;
		public const string NodeName = "RecordSpecCredential";

		static NodeFactory factory;
		/// <summary>
		/// Serializer.Key returns this number, so it has to stay stable and must not be shared with
		/// any other serializer.
		/// </summary>
		const long uniqueKey = 639312624689681714L;

		/// <summary>
		/// MemberValidation runs inside the constructor initializer, so the check is done before
		/// any field is assigned. Its false branch is never reached, because the method throws
		/// instead of returning false.
		/// </summary>
		internal OraRecordSpecCredential( 
			OraKeyword credential,
			Choice<SqlName,SqlLiteralExpr> value ) 
			: this( MemberValidation(credential, value) ? credential : null, value, 0)
		{
		}

		/// <summary>
		/// Members are checked in declaration order and only the first null one is named. For
		/// example, if both credential and value.Value are null, the exception names "Credential".
		/// </summary>
		private static bool MemberValidation(
			OraKeyword credential,
			Choice<SqlName,SqlLiteralExpr> value)
		{
			string parameterName = (credential == null ? "Credential" : (value.Value == null ? "Value" : null));
			if (parameterName != null)
			{
				throw new System.ArgumentNullException(parameterName, "OraRecordSpecCredential must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int parameter only tells this overload apart from the validating one.
		/// Serializer.CreateObject uses it to rebuild nodes without checking their members again.
		/// </summary>
		protected OraRecordSpecCredential(
			OraKeyword credential,
			Choice<SqlName,SqlLiteralExpr> value, int __filler) : 
				base(0)
		{
			this.Credential = credential;
			this.Value = value;
		}

		internal OraRecordSpecCredential(
			OraKeyword credential,
			Choice<SqlName,SqlLiteralExpr> value, 
			ref LocationInfo locationInfo ) 
			: this( ref locationInfo, MemberValidation(credential, value) ? credential : null, value)
		{
		}

		protected OraRecordSpecCredential(
			ref LocationInfo locationInfo,
			OraKeyword credential,
			Choice<SqlName,SqlLiteralExpr> value) 
			: base(ref locationInfo, false)
		{
			this.Credential = credential;
			this.Value = value;
		}

		/// <summary>
		/// This constructor and the two that follow assign no members, so Credential and Value stay
		/// null on nodes built this way. Code reading an error node must allow for that.
		/// </summary>
		protected OraRecordSpecCredential(
			ref LocationInfo locationInfo, bool isError) 
			: base(ref locationInfo, isError)
		{
		}

		protected internal OraRecordSpecCredential(
			Sequence<PlainAtom> text) 
			: base(text)
		{
		}

		protected internal OraRecordSpecCredential(
			ref LocationInfo locationInfo) 
			: base(ref locationInfo, true)
		{
		}

		protected OraRecordSpecCredential(PlainAtom node) : base(node) 
		{
		}
		#region Compound members
		protected override int AstType
		{
			get
			{
				return OraConstants.RecordSpecCredential;
			}
		}

		/// <summary>
		/// Index 0 is Credential and index 1 is Value, which fills the slot through the choice
		/// itself. This order must agree with SlotCount, which is 2.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot) 
		{
			switch(index)
			{
				case 0: return slot.Fill(Credential); 
				case 1: return Value.Fill(ref slot);
				default: throw new System.ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount
		{
			get
			{
				return 2;
			}
		}

		/// <summary>
		/// The factory is created on first access and then cached in the static field.
		/// </summary>
		public new static Factory<OraRecordSpecCredential, Builder> Factory
		{
			get
			{
				return factory ?? (factory = new NodeFactory());  
			}
		}

		/// <summary>
		/// A default argument has Kind None, so it keeps the current Value. Credential is always
		/// carried over unchanged.
		/// </summary>
		public OraRecordSpecCredential Copy(
			Choice<SqlName,SqlLiteralExpr> value = default(Choice<SqlName,SqlLiteralExpr>),
			Zenletia.Common.Tools.ICopyTrackerTokenSource trackerTokenSource = null)
		{
			OraRecordSpecCredential copy = OraEmit.Instance.CreateRecordSpecCredential(
				this.Credential,
				value.Kind == ChoiceKind.None ? this.Value : value);

			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		/// <summary>
		/// The context is applied to each child in turn, and the results build a new node through
		/// the emitter, leaving this node untouched.
		/// </summary>
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateRecordSpecCredential(
				ctx.Apply<OraKeyword>(this.Credential),
				ctx.Apply<SqlName,SqlLiteralExpr>(this.Value));
		}
		#endregion

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<OraRecordSpecCredential, Builder>
		{
			protected override OraRecordSpecCredential CreateErrorNode(ref LocationInfo location)
			{
				return new OraRecordSpecCredential(ref location);
			}

			protected override OraRecordSpecCredential CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraRecordSpecCredential(text);
			}

			public override Builder CreateBuilder(OraRecordSpecCredential node)
			{
				return new Builder(node);
			}
		}

		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		[System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraRecordSpecCredential>
		{
			public override long Key { get {return OraRecordSpecCredential.uniqueKey;} }

			/// <summary>
			/// Children are written in the same order that CreateObject reads them back: keyword
			/// first, then the choice.
			/// </summary>
			protected override void WriteChildren(OraRecordSpecCredential node, SerializerContext ctx)
			{
				ctx.Write<OraKeyword>(node.Credential);
				node.Value.Serialize(ctx);
			}

			protected override OraRecordSpecCredential CreateObject(SerializerContext ctx)
			{
				return new OraRecordSpecCredential(
					(OraKeyword)ctx.Read(),
					Choice<SqlName,SqlLiteralExpr>.Read(ctx),
					0);
			}

		}

		/// <summary>
		/// Builder class for <see cref="OraRecordSpecCredential"/> instances.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraRecordSpecCredential>
		{
			/// <summary>
			/// value holds a directly set choice, and valueBuilder, once created, takes precedence
			/// over it at build time.
			/// </summary>
			Choice<SqlName,SqlLiteralExpr> value;
			ChoiceBuilder<SqlName,SqlLiteralExpr> valueBuilder;

			public Builder(OraRecordSpecCredential origin = null) : base(origin)
			{
				if(origin != null)
				{
					this.value = origin.Value;
				}
			}

			public override int TypeId 
			{
				get
				{
					return OraConstants.RecordSpecCredential;
				}
			}

			/// <summary>
			/// Created lazily from the current value; setting Value discards it, so the later
			/// assignment wins.
			/// </summary>
			public new ChoiceBuilder<SqlName,SqlLiteralExpr> ValueBuilder
			{ 
				get 
				{ 
					return valueBuilder ?? (valueBuilder = this.CreateChoiceBuilder(this.value)); 
				} 
			}

			public Choice<SqlName,SqlLiteralExpr> Value
			{
				get 
				{
					return value;
				}
				// A null inner value is rejected only when there is no origin node.
				set 
				{
					if(this.Origin == null && value.Value == null)
					{
						throw new System.ArgumentNullException("value", "Value value can't be null.");
					}
					this.value = value;
					SetModified();
					this.valueBuilder = null;
				}
			}

			/// <summary>
			/// With an origin, the node is copied with the built value and the copy-tracking token.
			/// Without one, the emitter receives only the value and Comments, and an
			/// ArgumentNullException is rethrown as the builder's missing-member exception.
			/// </summary>
			protected override OraRecordSpecCredential BuildImpl()
			{
				if(Origin != null)
				{
					OraRecordSpecCredential origin = this.Origin;
					Choice<SqlName,SqlLiteralExpr> _value;
					if(valueBuilder != null)
					{
						_value = value = valueBuilder.Build();
					}
					else
					{
						_value = value;
					}
					return origin.Copy(_value, this.CopyTrackerToken);
				}
				else
				{
					try
					{
						OraEmit emitter = OraEmit.Instance;
						Choice<SqlName,SqlLiteralExpr> _value;
						if(valueBuilder != null)
						{
							_value = value = valueBuilder.Build();
						}
						else
						{
							_value = value;
						}
						return emitter.RecordSpecCredential(
							 _value,
							 Comments);
					}
					catch(System.ArgumentNullException nae)
					{
						throw this.GetMissingMemberException(nae);
					}
				}
			}
		}

	}

}

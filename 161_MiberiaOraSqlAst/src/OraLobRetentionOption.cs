using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// This node represents the portion of a 'OraStorageClause'
	/// node that configures the behaviour of a LOB
	/// </summary>
	public class OraLobRetentionOption : OraCompound
	{
		/// <summary>
		/// child 'KeywordOrMin' of 'OraLobRetentionOption' node.
		/// </summary>
		public readonly Choice<OraAutoMaxNoneKeyword, OraLobRetentionMin> KeywordOrMin;
		/// <summary>
		/// name of the nodes of this type
		/// <summary>
		public new const string NodeName = "LobRetentionOption";
		[ExcludeFromCodeCoverage]
		static bool MemberValidation (Choice<OraAutoMaxNoneKeyword, OraLobRetentionMin> keywordOrMin)
		{
			// Only the value held by the choice is checked, so a choice whose value is null is
			// rejected here.
			string errorMember =  (keywordOrMin.Value is null) ? nameof(KeywordOrMin) : null;
			if(!(errorMember is null))
			{
				throw new ArgumentNullException(errorMember,"OraLobRetentionOption must not contain null members.");
			}
			return true;
		}

		/// <summary>
		/// The int parameter only separates this constructor from the located one, and it does no
		/// validation; the serializer depends on this.
		/// </summary>
		[ExcludeFromCodeCoverage]
		internal OraLobRetentionOption(Choice<OraAutoMaxNoneKeyword, OraLobRetentionMin> keywordOrMin) : this(MemberValidation(keywordOrMin) ? keywordOrMin : default, 0) { }

		[ExcludeFromCodeCoverage]
		internal OraLobRetentionOption(Choice<OraAutoMaxNoneKeyword, OraLobRetentionMin> keywordOrMin, ref LocationInfo locationInfo) : this(ref locationInfo, MemberValidation(keywordOrMin) ? keywordOrMin : default) { }

		[ExcludeFromCodeCoverage]
		protected OraLobRetentionOption(Choice<OraAutoMaxNoneKeyword, OraLobRetentionMin> keywordOrMin, int __filler):base(0)
		{
			this.KeywordOrMin = keywordOrMin;
		}
		
		[ExcludeFromCodeCoverage]
		protected OraLobRetentionOption(ref LocationInfo locationInfo, Choice<OraAutoMaxNoneKeyword, OraLobRetentionMin> keywordOrMin):base(ref locationInfo, false)
		{

			this.KeywordOrMin = keywordOrMin;
		}

		[ExcludeFromCodeCoverage]
		protected OraLobRetentionOption(ref LocationInfo locationInfo, bool isError) : base(ref locationInfo, isError)
		{
		}

		[ExcludeFromCodeCoverage]
		protected internal OraLobRetentionOption(Sequence<PlainAtom> text):base(text){}
		
		[ExcludeFromCodeCoverage]
		protected internal OraLobRetentionOption(ref LocationInfo locationInfo):base(ref locationInfo, true){}
		
		[ExcludeFromCodeCoverage]
		protected OraLobRetentionOption(PlainAtom node) : base(node) { }
		
		
		/// <summary>
		/// Gets the id of this Ast node type. For construct <see cref="OraLobRetentionOption"/>, the
		/// value is <see cref="OraConstants.LobRetentionOption" />
		/// </summary>
		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return OraConstants.LobRetentionOption; } }

		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch (index)
			{
				case 0:
					// The choice fills the slot itself, so whichever alternative it holds is what
					// appears at index 0.
					return KeywordOrMin.Fill(ref slot);
				default:
					throw new System.ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		/// <summary>
		/// Class holding the fuctionality of creating AST instances representing the construct
		/// OraLobRetentionOption by using a number of already created components.
		/// </summary>

		private static NodeFactory factory;
		[ExcludeFromCodeCoverage]
		public static Factory<OraLobRetentionOption, OraLobRetentionOption.Builder> Factory
		{
			get { return factory ?? (factory = new NodeFactory()); }
		}

		[ExcludeFromCodeCoverage]
		public OraLobRetentionOption Copy(Choice<OraAutoMaxNoneKeyword, OraLobRetentionMin> keywordOrMin = default, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A choice with the default kind stands for "not given" and keeps the current
			// KeywordOrMin, so passing default cannot clear it.
			var copy = OraEmit.Instance.CreateLobRetentionOption(keywordOrMin.Kind == default ? KeywordOrMin : keywordOrMin);
			TrackCopy(copy, trackerTokenSource);
			return copy;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return OraEmit.Instance.CreateLobRetentionOption(ctx.Apply<OraAutoMaxNoneKeyword, OraLobRetentionMin>(KeywordOrMin));
		}

		[ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraLobRetentionOption, OraLobRetentionOption.Builder>
		{
			protected override OraLobRetentionOption CreateErrorNode(ref LocationInfo location)
			{
				return new OraLobRetentionOption(ref location);
			}

			protected override OraLobRetentionOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraLobRetentionOption(text);
			}

			public override OraLobRetentionOption.Builder CreateBuilder(OraLobRetentionOption node)
			{
				return new OraLobRetentionOption.Builder(node);
			}
		}

		/// <summary>
		/// This key tags the type in serialized data and has to stay stable for existing data to
		/// load.
		/// </summary>
		const long uniqueKey = 639276723778600157L;

		/// <summary>
		/// Class holding the serialization logic for the construct <see cref="OraLobRetentionOption"/>
		/// </summary>
		[ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraLobRetentionOption>
		{
			public override long Key { get { return uniqueKey; } }

			protected override void WriteChildren(OraLobRetentionOption node, SerializerContext ctx)
			{
				// Serialize writes both the kind and the value of the choice, and Choice.Read in
				// CreateObject has to consume the same layout.
				node.KeywordOrMin.Serialize(ctx);
			}

			protected override OraLobRetentionOption CreateObject(SerializerContext ctx)
			{
				return new OraLobRetentionOption(Choice<OraAutoMaxNoneKeyword, OraLobRetentionMin>.Read(ctx), 0);
			}
		}

		/// <summary>
		/// Class used to create an immutable instance of # <see cref="OraLobRetentionOption"/>
		/// </summary>
		[ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<OraLobRetentionOption>
		{
			private Choice<OraAutoMaxNoneKeyword, OraLobRetentionMin> keywordOrMin;
			private ChoiceBuilder<OraAutoMaxNoneKeyword, OraLobRetentionMin> keywordOrMinBuilder;
			
			public Builder(OraLobRetentionOption origin = null):base(origin)
			{
				if(origin!=null)
				{
					keywordOrMin = origin.KeywordOrMin;
				}
			}
			
					
			/// <summary>Gets the type identifier <see cref="OraConstants.LobRetentionOption"/>.</summary>
			/// <value>
			/// Returns <see cref="OraConstants.LobRetentionOption"/>
			/// </value>
			public override int TypeId
			{
				get { return OraConstants.LobRetentionOption; }
			}
			
			/// <summary>Builder for member 'KeywordOrMin'.</summary>
			/// <value>
			/// <para> Value.Kind is one of the following: </para>
			/// <item><description>Value.Kind cannot be Undefined.</description></item>
			/// <item><description><see cref="OraAutoMaxNoneKeyword.Builder"/></description></item>
			/// <item><description><see cref="OraLobRetentionMin.Builder"/></description></item>
			/// </value>
			public ChoiceBuilder<OraAutoMaxNoneKeyword, OraLobRetentionMin> KeywordOrMinBuilder
			{
				// The sub-builder is made on first access from the current value; once it exists,
				// BuildImpl takes its output in preference to keywordOrMin.
				get { return keywordOrMinBuilder ?? (keywordOrMinBuilder = this.CreateChoiceBuilder(keywordOrMin)); }
			}
			
			/// <summary>Child member 'KeywordOrMin' of 'OraLobRetentionOption'.</summary>
			/// <value>
			/// <para> Value.Kind is one of the following: </para>
			/// <item><description>Value.Kind cannot be Undefined.</description></item>
			/// <item><description><see cref="OraAutoMaxNoneKeyword"/></description></item>
			/// <item><description><see cref="OraLobRetentionMin"/></description></item>
			/// </value>
			public Choice<OraAutoMaxNoneKeyword, OraLobRetentionMin> KeywordOrMin
			{
				get
				{
					return this.keywordOrMin;
				}
				set
				{
					if(Origin == null && value.Value == null)
					{
						throw new ArgumentNullException(nameof(value), "KeywordOrMin value can't be null.");
					}
					this.keywordOrMin = value;
					SetModified();
					// Dropping the sub-builder makes an assigned value win, since otherwise
					// BuildImpl would overwrite it with stale builder output.
					keywordOrMinBuilder = null;
				}
			}
			
			protected override OraLobRetentionOption BuildImpl()
			{
				if (Origin!=null)
				{
					var origin = Origin;
					// The built value is stored back into the field, so later reads of
					// KeywordOrMin show what was actually used.
					var keywordOrMin = keywordOrMinBuilder!=null?(this.keywordOrMin = keywordOrMinBuilder.Build()):this.keywordOrMin;
					return origin.Copy(keywordOrMin,CopyTrackerToken);
				}
				try
				{
					// A null value reaching the emitter throws ArgumentNullException, and the
					// catch below reports it as a missing member.
					return OraEmit.Instance.LobRetentionOption(keywordOrMinBuilder!=null?(this.keywordOrMin = keywordOrMinBuilder.Build()):this.keywordOrMin);
				}
				catch(ArgumentNullException ae)
				{
					throw GetMissingMemberException(ae);
				}
			}
		}
	}
}

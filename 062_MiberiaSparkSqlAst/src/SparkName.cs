/*
 * Models a single-part SQL name as a syntax-tree node holding one identifier. GetName and Names
 * both return the identifier's raw text, whatever the format. The internal constructors reject a
 * null identifier before the protected constructors assign it, while the error-node constructors
 * leave it unset. Slots, the factory, Copy, Replace and the serializer all handle that one child.
 * Builder keeps the identifier in a plain field rather than a child builder.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using Miberia.AnsiSql.AST;



namespace Miberia.Spark.Sql.Ast
{
    public class SparkName: Miberia.AnsiSql.AST.SqlName
    {
	public const string NodeName = "Name";
		
		public readonly SparkIdent Ident;
		private static readonly Nil InitToken;
		
		[ExcludeFromCodeCoverage]
		internal SparkName(SparkIdent ident)
			: this(MemberValidation(ident) ? ident : null, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SparkIdent ident)
		{
			var nullMember = ident == null
				? "Ident"
				: null;

			// The exception names "Ident" as the missing member.
			if (nullMember != null) throw new ArgumentNullException(nullMember, "SparkName must not contain null members.");
			return true;
		}

		[ExcludeFromCodeCoverage]
		protected SparkName(SparkIdent ident, int __filler)
			: base(0)
		{
			var initTokenValue = InitToken;
			this.Ident = ident;
		}

		[ExcludeFromCodeCoverage]
		internal SparkName(SparkIdent ident, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(ident) ? ident : null)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SparkName(ref LocationInfo locationInfo, SparkIdent ident)
			: base(ref locationInfo, false)
		{
			var initTokenValue = InitToken;
			this.Ident = ident;
		}

		[ExcludeFromCodeCoverage]
		protected SparkName(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			var initTokenValue = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal SparkName(Sequence<PlainAtom> text)
			: base(text)
		{
			var initTokenValue = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected internal SparkName(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{
			var initTokenValue = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected SparkName(PlainAtom node)
			: base(node)
		{
			var initTokenValue = InitToken;
		}

		[ExcludeFromCodeCoverage]
		protected override int AstType { get { return SparkConstants.Name; } }
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
		{
			// There is one slot: index 0 is Ident, and any other index throws.
			switch (index)
			{
				case 0: return slot.Fill((Atom)this.Ident);
				default: throw new ArgumentException("Index out of bounds");
			}
		}

		[ExcludeFromCodeCoverage]
		protected override int SlotCount { get { return 1; } }

		[ExcludeFromCodeCoverage]
		private class NodeFactory : Factory<SparkName, SparkName.Builder>
		{
			protected override SparkName CreateErrorNode(ref LocationInfo location)
			{
				return new SparkName(ref location);
			}

			protected override SparkName CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new SparkName(text);
			}

			public override SparkName.Builder CreateBuilder(SparkName node)
			{
				return new SparkName.Builder(node);
			}
		}

		private static NodeFactory factory;

		[ExcludeFromCodeCoverage]
		public static Zenletia.Common.AST.Factory<SparkName, SparkName.Builder> Factory
		{
			// The factory is created on first access and then reused.
			get { return factory ?? (factory = new NodeFactory()); }
		}


		/// <summary>
		/// The format argument is not used: the result is always the identifier's text.
		/// </summary>
		public override string GetName(NameFormat format)
		{
			return this.Ident.Text;
		}

		/// <summary>
		/// The single name part, taken from the raw identifier text.
		/// </summary>
		public override IEnumerable<string> Names { get { return new[] { this.Ident.Text }; } }

		[ExcludeFromCodeCoverage]
		public SparkName Copy(SparkIdent ident = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			// A null ident keeps the current identifier, so Copy cannot clear it.
			var newNode = SparkEmit.Instance.CreateName(ident == null ? this.Ident : ident);
			this.TrackCopy(newNode, trackerTokenSource);
			return newNode;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SparkEmit.Instance.CreateName(ctx.Apply<SparkIdent>(this.Ident));
		}

		[ExcludeFromCodeCoverage]
		public override LanguageServices Services
		{
			// Ties this node to the Spark language services, not to the base SQL ones.
			get { return SparkLanguageServices.Instance; }
		}

		private const long uniqueKey = 639276723765287770L;

		[Export(typeof(ISerializerDelegate)), ExcludeFromCodeCoverage]
		internal class Serializer : Compound.CompoundSerializer<SparkName>
		{
			public override long Key { get { return SparkName.uniqueKey; } }
			protected override void WriteChildren(SparkName node, SerializerContext ctx)
			{
				// The only child is written, matching the single read in CreateObject.
				ctx.Write(node.Ident);
			}

			protected override SparkName CreateObject(SerializerContext ctx)
			{
				return new SparkName(
					(SparkIdent)ctx.Read(), 
					0);
			}
		}

		[ExcludeFromCodeCoverage]
        public class Builder : Zenletia.Common.AST.CompoundBuilder<SparkName>
        {
            private SparkIdent ident;
            public Builder(SparkName origin = null) : base(origin)
            {
	            if (origin != null)
	            {
		            // Copies the origin's identifier so that a build without changes reproduces
		            // it.
		            this.ident = origin.Ident;
	            }
            }
            
            public override int TypeId { get { return SparkConstants.Name; } }
			public SparkIdent Ident
			{
				get 
				{ 
					return this.ident; 
				}

				set
				{
					// Null is rejected only when there is no origin. With an origin, null is
					// allowed, and BuildImpl then falls back to the origin's identifier through
					// Copy.
					if (this.Origin == null && value == null) throw new ArgumentNullException("value", "Ident value can't be null.");
					this.ident = value;
					this.SetModified();
				}
			}
            protected override SparkName BuildImpl()
            {
                // With an origin, Copy uses the builder's identifier, or the origin's own if that
                // is null.
                if (this.Origin != null) return this.Origin.Copy(this.ident, this.CopyTrackerToken);
                
                try
                {
                    // A null identifier makes SparkEmit throw ArgumentNullException, which is
                    // rethrown as a missing-member error.
                    return SparkEmit.Instance.Name(this.ident);
                }
                catch (ArgumentNullException ex)
                {
                    throw this.GetMissingMemberException(ex);
                }
            }
		}

		static SparkName()
		{
			// Reading SparkLanguageServices.InitToken here makes that class's static
			// initialization run before the first SparkName is created or any static member of
			// SparkName is used.
			InitToken = SparkLanguageServices.InitToken;
		}
	}
}

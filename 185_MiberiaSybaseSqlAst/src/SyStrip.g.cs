namespace Miberia.Sybase.Sql.Ast 
{
	using System;
	using System.Diagnostics.CodeAnalysis;
	using Zenletia.Common;
	using Zenletia.Common.AST;
	using Zenletia.Common.Serialization;
	using Zenletia.Common.Tools;
	using Zenletia.Common.Visitor;
	using Miberia.AnsiSql.AST;
	using Miberia.Sybase.Sql.Ast;
	/// <summary>
	/// Defines the different AST nodes.
	/// </summary>
	public partial class SyStrip : SqlCompound, ISyScanOption
	{
		public readonly SyKeyword Strip;
		public readonly SyStripModeKeyword Mode;
		public const string NodeName = "Strip";

		private static readonly Nil InitToken = SyLanguageServices.InitToken;

		[SuppressMessage("Maintainability", "CA1508", Justification = "Pattern match")]
		[ExcludeFromCodeCoverage]
		internal SyStrip(SyKeyword strip, SyStripModeKeyword mode)
			: this(MemberValidation(strip, mode) ? strip : (SyKeyword)null, mode, 0)
		{
		}

		[ExcludeFromCodeCoverage]
		private static bool MemberValidation(SyKeyword strip, SyStripModeKeyword mode)
		{
			switch(strip == null ? NodeName : mode == null ? "Mode" : (string)null)
			{
				case null: break;
				case String message: throw new ArgumentNullException(message, $"{nameof(SyStrip)} must not contain null members.");
			}

			return true;
		}

		[ExcludeFromCodeCoverage]
		protected SyStrip(SyKeyword strip, SyStripModeKeyword mode, int __filler)
			: base(0)
		{
			_ = InitToken;
			Strip = strip;
			Mode = mode;
		}

		[SuppressMessage("Maintainability", "CA1508", Justification = "Pattern match")]
		[ExcludeFromCodeCoverage]
		internal SyStrip(SyKeyword strip, SyStripModeKeyword mode, ref LocationInfo locationInfo)
			: this(ref locationInfo, MemberValidation(strip, mode) ? strip : (SyKeyword)null, mode)
		{
		}

		[ExcludeFromCodeCoverage]
		protected SyStrip(ref LocationInfo locationInfo, SyKeyword strip, SyStripModeKeyword mode)
			: base(ref locationInfo, false)
		{
			_ = InitToken;
			Strip = strip;
			Mode = mode;
		}

		[ExcludeFromCodeCoverage]
        // For error nodes
		protected SyStrip(ref LocationInfo locationInfo, bool isError)
			: base(ref locationInfo, isError)
		{
			_ = InitToken;
		}

        [ExcludeFromCodeCoverage]
        protected internal SyStrip(Sequence<PlainAtom> text)
			: base(text)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        // For error nodes
        protected internal SyStrip(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
        {
            _ = InitToken;
        }

        [ExcludeFromCodeCoverage]
        protected SyStrip(PlainAtom node)
			: base(node)
        {
            _ = InitToken;
        }


		[ExcludeFromCodeCoverage]
		protected override int AstType => SyConstants.Strip;

		// Members
		[ExcludeFromCodeCoverage]
		protected override int GetSlot(int index, ref Slot slot)
			=> index switch
            {
				0 => slot.Fill(Strip),
				1 => slot.Fill(Mode),
				_ => throw new ArgumentException("Index out of bounds")
			};
		[ExcludeFromCodeCoverage]
		protected override int SlotCount => 2;

		[ExcludeFromCodeCoverage]
        public static Factory<SyStrip, Builder> Factory => factory ?? (factory = new NodeFactory());

        [ExcludeFromCodeCoverage]
		public SyStrip Copy(SyStripModeKeyword mode = null, ICopyTrackerTokenSource trackerTokenSource = null)
		{
			var result = SyEmit.Instance.CreateStrip(Strip, mode is null ? Mode : mode);
			TrackCopy(result, trackerTokenSource);
			return result;
		}

		[ExcludeFromCodeCoverage]
		protected override Compound Replace(ReplacerContext ctx)
		{
			return SyEmit.Instance.CreateStrip(
                    ctx.Apply(Strip),
                    ctx.Apply(Mode));
            }

        private static NodeFactory factory;
        private const long uniqueKey = 639276723919685879;

        [ExcludeFromCodeCoverage]
        private class NodeFactory : Factory<SyStrip, Builder>
        {
            protected override SyStrip CreateErrorNode(ref LocationInfo location)
                => new SyStrip(ref location);
            protected override SyStrip CreateErrorNode(Sequence<PlainAtom> text)
                => new SyStrip(text);
            public override Builder CreateBuilder(SyStrip node)
            {
                return new Builder(node);
            }
        }

        [ExcludeFromCodeCoverage]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        internal class Serializer : Zenletia.Common.AST.Compound.CompoundSerializer<SyStrip>
        {
            public override long Key => uniqueKey;
            protected override void WriteChildren(SyStrip node, SerializerContext ctx)
            {
                ctx.Write(node.Strip);
                ctx.Write(node.Mode);
            }
            protected override SyStrip CreateObject(SerializerContext ctx) =>
                new SyStrip(
                    (SyKeyword)ctx.Read(),
                    (SyStripModeKeyword)ctx.Read(),
                    0
                );
        }

        [ExcludeFromCodeCoverage]
        public override Zenletia.Common.AST.LanguageServices Services => SyLanguageServices.Instance;
	}

	public partial class SyStrip
    {
        /// <summary>
		/// Builder class for creating immutable <see cref="SyStrip"/> instances.
		/// </summary>
        [ExcludeFromCodeCoverage]
		public class Builder : CompoundBuilder<SyStrip>
		{
			private SyStripModeKeyword mode;
				
			[SuppressMessage("Maintainability", "CA1502", Justification = "Not complex")]
			[SuppressMessage("Maintainability", "CA1505", Justification = "Not complex")]
			public Builder(SyStrip origin = null)
			: base(origin)
			{
				if (origin != null)
				{
					this.mode = origin.Mode;
				}
			}

			public override int TypeId => SyConstants.Strip;
			public SyStripModeKeyword Mode
			{
				get => this.mode;
				set 
                {
                    switch (Origin, value)
                    {
                        // No origin
                        case (null, null):
                        {
                            throw new System.ArgumentNullException("value", "Mode value can't be null.");
                        }
                    }
                    this.mode = value;
					this.SetModified();
				}
			}

			[SuppressMessage("Maintainability", "CA1502", Justification = "Not complex")]
			[SuppressMessage("Maintainability", "CA1505", Justification = "Not complex")]
			protected override SyStrip BuildImpl()
			{
                switch (Origin)
                {
                    case not null:
                    {
                        return Origin.Copy(mode, CopyTrackerToken);
                    }
                    default:
                    {
                        try 
                        { 
                            return SyEmit.Instance.Strip(mode, Comments); 
                        } 
                        catch (ArgumentNullException e) 
                        {
                            throw GetMissingMemberException(e);
                        }
                    }
                }
			}
		}
	}
}

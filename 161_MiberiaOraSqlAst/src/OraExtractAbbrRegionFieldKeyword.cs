/*
 * Defines an Oracle syntax-tree node that wraps one timezone abbreviation keyword as an EXTRACT
 * field keyword. The internal constructors null-check that single child before delegating, while
 * the protected ones assign without checks for the serializer, error and clone paths. GetSlot,
 * Copy, Replace and the serializer all deal with that one child. The nested Builder holds the
 * keyword in a plain field and either copies an origin node or emits a new one.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
    public class OraExtractAbbrRegionFieldKeyword : SqlExtractKeywordBase
    {
        public const string NodeName = "ExtractAbbrRegionFieldKeyword";
        public readonly OraTimezoneAbbrRegionKeyword TimezoneAbbrRegion;

        /// <summary>
        /// The serializer's Key returns this value to identify this node type.
        /// </summary>
        const long uniqueKey = 639276723779804109L;

        #region Initialization

        /// <summary>
        /// Reading this field in every constructor ensures the static initializer, and its read of
        /// OraLanguageServices.InitToken, has run.
        /// </summary>
        static readonly Nil InitToken = OraLanguageServices.InitToken;

        #endregion

        #region Constructors
        #region Full Member Constructors

        /// <summary>
        /// Validation happens inside the constructor chain, so a null keyword throws
        /// ArgumentNullException named "TimezoneAbbrRegion" before the base constructor runs.
        /// </summary>
        [ExcludeFromCodeCoverage]
        internal OraExtractAbbrRegionFieldKeyword(OraTimezoneAbbrRegionKeyword timezoneAbbrRegion)
			: this (
				MemberValidation(timezoneAbbrRegion) ? timezoneAbbrRegion : null,
				0
			)
        {
        }
        
        [ExcludeFromCodeCoverage] 
        static private bool MemberValidation(OraTimezoneAbbrRegionKeyword timezoneAbbrRegion)
        {
			var nullMemberName = timezoneAbbrRegion == null ? "TimezoneAbbrRegion" : null;
			if (nullMemberName != null)
				throw new ArgumentNullException(nullMemberName, "OraExtractAbbrRegionFieldKeyword must not contain null members.");
			return true;
        }

        /// <summary>
        /// The int parameter only tells this unchecked constructor apart from the validating one; 0
        /// is passed on to the base.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected OraExtractAbbrRegionFieldKeyword(OraTimezoneAbbrRegionKeyword timezoneAbbrRegion, int __filler)
			: base (0)
		{
			_ = InitToken; 
			TimezoneAbbrRegion = timezoneAbbrRegion;
		}
        #endregion
        #region Location Constructors
        [ExcludeFromCodeCoverage]
        internal OraExtractAbbrRegionFieldKeyword(OraTimezoneAbbrRegionKeyword timezoneAbbrRegion, ref LocationInfo locationInfo)
			: this (
				ref locationInfo, 
				MemberValidation(timezoneAbbrRegion) ? timezoneAbbrRegion : null
			)
        {
        }
        
        /// <summary>
        /// Passes false as the error flag, since this path is reached only after validation.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected OraExtractAbbrRegionFieldKeyword(ref LocationInfo locationInfo, OraTimezoneAbbrRegionKeyword timezoneAbbrRegion)
			: base (ref locationInfo, false)
		{
			_ = InitToken; 
			TimezoneAbbrRegion = timezoneAbbrRegion;
		}
        #endregion
        #region Serialization Constructors
        /// <summary>
        /// Sets no child; the flag decides whether the node is an error node.
        /// </summary>
        [ExcludeFromCodeCoverage]
		protected OraExtractAbbrRegionFieldKeyword(ref LocationInfo locationInfo, bool isError)
			: base (ref locationInfo, isError)
		{
			_ = InitToken;
		}
        
		[ExcludeFromCodeCoverage]
		protected internal OraExtractAbbrRegionFieldKeyword(Sequence<PlainAtom> text)
			: base (text)
		{
			_ = InitToken;
		}
		#endregion
		#region Error Constructors
		[ExcludeFromCodeCoverage]
		protected internal OraExtractAbbrRegionFieldKeyword(ref LocationInfo locationInfo)
			: base (ref locationInfo, isError: true)
		{
			_ = InitToken;
		}
		#endregion
		#region Clone Constructors
        [ExcludeFromCodeCoverage]
		protected OraExtractAbbrRegionFieldKeyword(PlainAtom node)
			: base (node)
		{
			_ = InitToken;
		}
		#endregion
		#endregion
		#region Accesors
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.ExtractAbbrRegionFieldKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int GetSlot(int index, ref Slot slot) 
        {
            switch (index)
            {
                case 0: return slot.Fill(TimezoneAbbrRegion);
                default: throw new ArgumentException("Index out of bounds");
            }
        }
        [ExcludeFromCodeCoverage]
        protected override int SlotCount { get { return 1; } }
        #endregion
		#region Factory
        [ExcludeFromCodeCoverage]
		class NodeFactory : Factory<OraExtractAbbrRegionFieldKeyword, OraExtractAbbrRegionFieldKeyword.Builder>
		{
			protected override OraExtractAbbrRegionFieldKeyword CreateErrorNode(ref LocationInfo location) 
			{
				return new OraExtractAbbrRegionFieldKeyword(ref location);
			}

			protected override OraExtractAbbrRegionFieldKeyword CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new OraExtractAbbrRegionFieldKeyword(text);
			}

			public override Builder CreateBuilder(OraExtractAbbrRegionFieldKeyword node)
			{
				return new Builder(node);
			}
		}

        static NodeFactory factory;
        
        [ExcludeFromCodeCoverage] 
        public static Factory<OraExtractAbbrRegionFieldKeyword, Builder> Factory
        {
            get
            {
                // The factory is built on first use and cached in the static field.
                return factory ?? (factory = new NodeFactory());
            }
        }
        #endregion

        /// <summary>
        /// Passing null keeps the current keyword, so the copy always has a non-null child when
        /// this node has one.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public OraExtractAbbrRegionFieldKeyword Copy(
            OraTimezoneAbbrRegionKeyword timezoneAbbrRegion = null,
            ICopyTrackerTokenSource trackerTokenSource = null
        ) {
            var newCompound = OraEmit.Instance.CreateExtractAbbrRegionFieldKeyword(
                timezoneAbbrRegion: timezoneAbbrRegion ?? TimezoneAbbrRegion
            );
            TrackCopy(newCompound, trackerTokenSource);
            return newCompound;
        }

        [ExcludeFromCodeCoverage]
        protected override Compound Replace(ReplacerContext ctx)
        {
            // The replacer context is applied to the one child and a new node is emitted from the
            // result.
            return OraEmit.Instance.CreateExtractAbbrRegionFieldKeyword(
				timezoneAbbrRegion: ctx.Apply(TimezoneAbbrRegion)             
            );
        }

        [ExcludeFromCodeCoverage] 
        public override LanguageServices Services 
        {
            get { return OraLanguageServices.Instance; }
        }
                
		#region Serializer
        [ExcludeFromCodeCoverage]
		[Export(typeof(ISerializerDelegate))]
		internal class Serializer : CompoundSerializer<OraExtractAbbrRegionFieldKeyword>
		{
			public override long Key
			{
				get { return uniqueKey; }
			}

			/// <summary>
			/// Writes the single child that CreateObject reads back.
			/// </summary>
			protected override void WriteChildren(OraExtractAbbrRegionFieldKeyword node, SerializerContext ctx)
			{
				ctx.Write(node.TimezoneAbbrRegion);
			}

			protected override OraExtractAbbrRegionFieldKeyword CreateObject(SerializerContext ctx)
			{
				// Uses the unchecked constructor, so the read value is cast and stored without a
				// null check.
				return new OraExtractAbbrRegionFieldKeyword(
					(OraTimezoneAbbrRegionKeyword) ctx.Read(),
					0
				);
			}
		}
		#endregion

        #region Builder

        [ExcludeFromCodeCoverage]
        public class Builder : CompoundBuilder<OraExtractAbbrRegionFieldKeyword>
        {
			/// <summary>
			/// Held as a plain field rather than a Member, so this builder offers no nested builder
			/// or slot proxy.
			/// </summary>
			OraTimezoneAbbrRegionKeyword timezoneAbbrRegion;

            public Builder(OraExtractAbbrRegionFieldKeyword origin = null)
                : base(origin)
            {
                if (origin != null)
                {
					timezoneAbbrRegion = origin.TimezoneAbbrRegion;
                }
            }

            public override int TypeId
            {
                get { return OraConstants.ExtractAbbrRegionFieldKeyword; }
            }

			public OraTimezoneAbbrRegionKeyword TimezoneAbbrRegion 
			{
			    get { return timezoneAbbrRegion; }
			    set 
			    {
                    // Null is rejected only without an origin; with an origin, null means keep the
                    // origin's keyword, because Copy falls back to it.
                    if (Origin == null)
					    timezoneAbbrRegion = value ?? throw new ArgumentNullException(nameof(value), "TimezoneAbbrRegion value can't be null.");
                    else
					    timezoneAbbrRegion = value;
					// Every assignment marks the builder modified, even when the value is
					// unchanged or null.
					SetModified();
			    }
			}

            protected override OraExtractAbbrRegionFieldKeyword BuildImpl()
            {
                // Setting TimezoneAbbrRegion to null on a builder made from a node X yields
                // X.Copy(null, token), which keeps X's keyword.
                if (Origin != null)
                {
                    return Origin.Copy(
                       timezoneAbbrRegion,
                       CopyTrackerToken
                    );
                }
                else
                {
                    try
                    {
                        // Without an origin, an unset keyword reaches the emit call as null; an
                        // ArgumentNullException from it is rethrown through
                        // GetMissingMemberException.
                        return OraEmit.Instance.ExtractAbbrRegionFieldKeyword(
                           timezoneAbbrRegion
                        );
                    }
                    catch (ArgumentNullException ex)
                    {
                        throw GetMissingMemberException(ex);
                    }
                }
            }
        }
        #endregion
    }
}

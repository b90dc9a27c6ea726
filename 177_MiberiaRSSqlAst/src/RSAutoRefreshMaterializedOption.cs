/*
 * Represents a SQL view option, made of an Auto keyword, a Refresh keyword and a yes-or-no
 * keyword, as an immutable tree node. Nodes are made through the validating constructors or
 * through the nested Builder. The Builder either copies an existing node with a new YesOrNo or
 * asks RSEmit to create one. GetSlot exposes the three children as slots 0 to 2, and the nested
 * Serializer writes and reads them in that same order under uniqueKey. Error nodes carry only a
 * location or raw text and leave all three children null.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

using Miberia.AnsiSql.AST;
using System;

namespace Miberia.RS.Sql.Ast
{
 using ICopyTrackerTokenSource = Zenletia.Common.Tools.ICopyTrackerTokenSource;
 using ReplacerContext = Zenletia.Common.Tools.ReplacerContext;

 public class RSAutoRefreshMaterializedOption : RSCompound, ISqlViewSpecification, IRSAst
 {
  /// <summary>
  /// A constructor initializer cannot hold statements, so the null check is folded into the first
  /// argument, which is auto itself whenever validation returns. The trailing 0 selects the
  /// protected overload that assigns without checking.
  /// </summary>
  internal RSAutoRefreshMaterializedOption(RSKeyword auto, SqlKeyword refresh, RSYesOrNoKeyword yesOrNo):
  	this(MemberValidation(auto, refresh, yesOrNo) ? auto : null, refresh, yesOrNo, 0  /*fillter*/)
  {
  }

  /// <summary>
  /// Reports only the first null member in the order Auto, Refresh, YesOrNo: with refresh and
  /// yesOrNo both null, the exception names Refresh. It never returns false, so its result only
  /// serves to run the check first.
  /// </summary>
  private static bool MemberValidation(RSKeyword auto, SqlKeyword refresh, RSYesOrNoKeyword yesOrNo)
  {
   var name =
    auto == null? "Auto" :
    refresh == null? "Refresh" :
    yesOrNo == null? "YesOrNo" :

     null;

   if(name != null)
   {
    throw new System.ArgumentNullException(name, "RSAutoRefreshMaterializedOption must not contain null members.");
   }

   return true;
  }

  /// <summary>
  /// Assigns without validation; the unused int only tells this signature apart from the internal
  /// one. The Serializer uses it, so deserialized nodes are not checked for nulls.
  /// </summary>
  protected RSAutoRefreshMaterializedOption(RSKeyword auto, SqlKeyword refresh, RSYesOrNoKeyword yesOrNo, int __filler):base(0)
  {
   this.Auto = auto;
   this.Refresh = refresh;
   this.YesOrNo = yesOrNo;
  }

		internal RSAutoRefreshMaterializedOption(RSKeyword auto, SqlKeyword refresh, RSYesOrNoKeyword yesOrNo, ref LocationInfo locationInfo):
			this(ref locationInfo, MemberValidation(auto, refresh, yesOrNo) ? auto : null, refresh, yesOrNo)
		{
		}

		protected RSAutoRefreshMaterializedOption(ref LocationInfo locationInfo, RSKeyword auto, SqlKeyword refresh, RSYesOrNoKeyword yesOrNo):
			base(ref locationInfo, false)
		{
		 this.Auto = auto;
		 this.Refresh = refresh;
		 this.YesOrNo = yesOrNo;
		}

		protected RSAutoRefreshMaterializedOption(ref LocationInfo locationInfo, bool isError): base(ref locationInfo, isError)
		{}

		protected internal RSAutoRefreshMaterializedOption(Sequence<PlainAtom> text)
			: base(text)
		{}

		/// <summary>
		/// Error node: the true flag marks it as an error, and Auto, Refresh and YesOrNo stay null.
		/// </summary>
		protected internal RSAutoRefreshMaterializedOption(ref LocationInfo locationInfo)
			: base(ref locationInfo, true)
		{}

  protected RSAutoRefreshMaterializedOption(PlainAtom node): base(node)
  {}

  protected override int AstType
  {
  	get
  	{
  		return RSConstants.AutoRefreshMaterializedOption;
  	}
  }

		/// <summary>
		/// Index 0 is Auto, 1 is Refresh and 2 is YesOrNo, which must agree with SlotCount and with
		/// the Serializer order. Any other index, such as 3 or -1, throws ArgumentException.
		/// </summary>
		protected override int GetSlot(int index, ref Slot slot)
		{
			switch(index)
			{
				case	0:
					return slot.Fill(Auto);
				case	1:
					return slot.Fill(Refresh);
				case	2:
					return slot.Fill(YesOrNo);
				default:
					throw new ArgumentException("Index out of bounds");
			}
		}

		protected override int SlotCount
		{
			get
			{
				return 3;
			}
		}

  public readonly RSKeyword Auto;
  public readonly SqlKeyword Refresh;
  public readonly RSYesOrNoKeyword YesOrNo;

  public const string NodeName = "AutoRefreshMaterializedOption";

  private static NodeFactory factory;

  public static Factory<RSAutoRefreshMaterializedOption, Builder> Factory 
  {
   get 
   {
    return factory ?? (factory = new NodeFactory());   
   }  
  }

  /// <summary>
  /// Only YesOrNo can change; Auto and Refresh carry over. A null yesOrNo, the default, keeps the
  /// current value. TrackCopy then links the new node to this one through the optional token
  /// source.
  /// </summary>
  public RSAutoRefreshMaterializedOption Copy(RSYesOrNoKeyword yesOrNo = default(RSYesOrNoKeyword), ICopyTrackerTokenSource trackerTokenSource = default(ICopyTrackerTokenSource))
  {
   var copy = RSEmit.Instance.CreateAutoRefreshMaterializedOption(this.Auto, this.Refresh, object.ReferenceEquals(yesOrNo, null)? this.YesOrNo : yesOrNo);
   this.TrackCopy(copy, trackerTokenSource);
   return copy;
  }

  protected override Compound Replace(ReplacerContext ctx)
  {
   return RSEmit.Instance.CreateAutoRefreshMaterializedOption(ctx.Apply(this.Auto), ctx.Apply(this.Refresh), ctx.Apply(this.YesOrNo));
  }

		

		

		

		#region NodeFactory

		private class NodeFactory: Factory<RSAutoRefreshMaterializedOption, Builder>
		{
			protected override RSAutoRefreshMaterializedOption CreateErrorNode(ref LocationInfo location)
			{
				return new RSAutoRefreshMaterializedOption(ref location);
			}

			protected override RSAutoRefreshMaterializedOption CreateErrorNode(Sequence<PlainAtom> text)
			{
				return new RSAutoRefreshMaterializedOption(text);
			}

			public override Builder CreateBuilder(RSAutoRefreshMaterializedOption node)
			{
				return new Builder(node);
			}
		}

		#endregion

		#region NodeSerializer

		[System.ComponentModel.Composition.ExportAttribute(typeof(ISerializerDelegate))]
		internal class Serializer: Compound.CompoundSerializer<RSAutoRefreshMaterializedOption>
		{
			public override long Key
			{
				get
				{
					return RSAutoRefreshMaterializedOption.uniqueKey;
				}
			}

			/// <summary>
			/// CreateObject reads the children back in this exact order, so the two must be changed
			/// together.
			/// </summary>
			protected override void WriteChildren(RSAutoRefreshMaterializedOption node, SerializerContext ctx)
			{
				ctx.Write(node.Auto);
				ctx.Write(node.Refresh);
				ctx.Write(node.YesOrNo);
			}

			protected override RSAutoRefreshMaterializedOption CreateObject(SerializerContext ctx)
			{
				return
					new RSAutoRefreshMaterializedOption(
								(RSKeyword) ctx.Read(),
								(SqlKeyword) ctx.Read(),
								(RSYesOrNoKeyword) ctx.Read(),
								0 /*filler*/
								);
			}
		}

		private const long uniqueKey = 639276723832923664L;
		#endregion

		#region NodeBuilder

  ///<summary>
  ///Builder for <see cref="RSAutoRefreshMaterializedOption"> node
  ///</summary>
  public class Builder : CompoundBuilder<RSAutoRefreshMaterializedOption>
  {
   private RSYesOrNoKeyword yesOrNo;

   public Builder(RSAutoRefreshMaterializedOption origin = null) : base(origin)
   {
    if(origin != null)
    {
     this.yesOrNo = origin.YesOrNo;
    }
   }

   public override int TypeId 
   {
    get 
    {
     return RSConstants.AutoRefreshMaterializedOption;
    }
   }

   public RSYesOrNoKeyword YesOrNo 
   {
    get 
    {
     return yesOrNo;
    }

    // Null is refused only when there is no origin; with an origin, null reaches Copy, which then
    // keeps the origin's YesOrNo.
    set
    {
     if((this.Origin == null) && (value == null))
     {
      throw new ArgumentNullException("value", "YesOrNo value can't be null.");
     }

     this.yesOrNo = value;
     this.SetModified();
    }
   }
   
   /// <summary>
   /// With an origin, copies it using the held yesOrNo and the builder's copy tracker token.
   /// Without one, RSEmit creates the node from yesOrNo and the builder's comments, and any
   /// ArgumentNullException raised there becomes the builder's missing-member exception.
   /// </summary>
   protected override RSAutoRefreshMaterializedOption BuildImpl()
   {
    if(this.Origin != null)
    {
     var origin = this.Origin;
     return origin.Copy(yesOrNo, this.CopyTrackerToken);
    }

    try
    {
    
      return RSEmit.Instance.AutoRefreshMaterializedOption(yesOrNo, this.Comments);
    }
    catch(ArgumentNullException ex)
    {
     throw this.GetMissingMemberException(ex);
    }

   }
  }
		#endregion
	}
}

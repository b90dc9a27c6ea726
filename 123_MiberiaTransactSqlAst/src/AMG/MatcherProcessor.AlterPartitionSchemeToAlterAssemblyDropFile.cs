/*
 * Matchers in this file test T-SQL syntax-tree nodes (partition scheme alteration, schema
 * transfer, transfer entity type, assembly alteration, and assembly add-file and drop-file
 * clauses) against one sub-matcher per node property. Each Match casts the node, checks its
 * properties in a fixed order, returns the first failing result and otherwise folds every property
 * result into one with Combine. Each MultiMatchCompound instead threads the current bindings
 * through nested enumerations, one level per property, yielding every combination that survives
 * all levels. Optional properties succeed only when the node value and its OptionMatcher agree on
 * presence. GenerateMatchinePattern writes a textual pattern naming the node type and each
 * property's sub-pattern.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Collections;
using System.CodeDom.Compiler;
using System.Xml;
using Zenletia.Common.Tools.Matching;
using Microsoft.CSharp;
using System.Text.RegularExpressions;
using System.Text;
using Zenletia.Common.AST;
using System.Diagnostics.CodeAnalysis;
using Miberia.AnsiSql.AST;

namespace Miberia.Transact.Sql.Ast.AMG
{
abstract public partial class MatcherProcessor : BaseMatcherProcessor
{

 public partial class TSqlAlterPartitionSchemeMatcher : BaseTypeMatcher
 {
  /// <summary>
  /// Yields every result that matches both the scheme name and the optional file group, starting
  /// from the bindings in currBs; a node of any other type produces an empty sequence.
  /// </summary>
  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
   IMatchResult currBs_j__ = currBs;
   if (compound is TSqlAlterPartitionScheme)
   {
    TSqlAlterPartitionScheme cmpd = (TSqlAlterPartitionScheme)compound;
    // Each result from the scheme-name matcher becomes the starting bindings for the file-group
    // step.
    foreach (IMatchResult bsff_n__ in SchemeNamePropMatcher.MultiMatchCompound(cmpd.SchemeName, currBs_j__, ctxt))
    {
	 IEnumerable<IMatchResult> itff_r__;
	 // Reassigned on every outer pass because the inner loop leaves currBs_j__ holding its last
	 // inner result; without this the next file-group match would start from the wrong bindings.
	 currBs_j__ = bsff_n__;
	 // An optional property matches only when presence agrees: both present means delegate to the
	 // inner matcher, both absent means pass the bindings through unchanged, and any mismatch
	 // fails.
	 if (cmpd.FileGroupName.HasValue && FileGroupNamePropMatcher.Specified)
	 {
	  itff_r__ = FileGroupNamePropMatcher.Matcher.MultiMatchCompound(cmpd.FileGroupName.Value, currBs_j__, ctxt);
	 }
	 else if (!cmpd.FileGroupName.HasValue && !FileGroupNamePropMatcher.Specified)
	 {
	  // Absent on both sides, so the current bindings pass through as exactly one result and the
	  // enumeration continues.
	  itff_r__ = MatchResult.SingleElementSequence(currBs_j__);
	 }
     else
     {
      // The presence check does not depend on the bindings, so a mismatch would repeat for every
      // outer result; leaving the loop ends the whole sequence with nothing yielded.
      break;
     }
	 foreach (IMatchResult bsff_w__ in itff_r__)
	 {
	  currBs_j__ = bsff_w__;
      yield return currBs_j__;
	 }
    }
   }
  }
  /// <summary>
  /// Produces "(TSqlAlterPartitionScheme _: ((@`_.SchemeName` :X)&amp;(@`_.FileGroupName` :Y)))",
  /// where X and Y are whatever the two sub-matchers append.
  /// </summary>
  public override void GenerateMatchinePattern(StringBuilder builder)
  {
   builder.Append("(");
   builder.Append("TSqlAlterPartitionScheme _");
   builder.Append(": (");
   builder.Append("(");
   builder.Append("@`_.SchemeName` :");
   SchemeNamePropMatcher.GenerateMatchinePattern(builder);
   builder.Append(")");
   // The "&" joins the property sub-patterns so that all of them must hold for the node.
   builder.Append("&");
   builder.Append("(");
   builder.Append("@`_.FileGroupName` :");
   FileGroupNamePropMatcher.GenerateMatchinePattern(builder);
   builder.Append(")");
   builder.Append(")");
   builder.Append(")");
  }
 }



 /// <summary>
 /// Matches a schema-transfer node by its schema name, optional entity type and securable name,
 /// checked in that order.
 /// </summary>
 public class TSqlAlterSchemaTransferMatcher : BaseTypeMatcher
 {
  /// <summary>
  /// Applied to SchemaName with MatchCompound, so it must accept compound values.
  /// </summary>
  private IMatcher SchemaNamePropMatcher;
  
  /// <summary>
  /// Wraps the entity-type matcher together with whether an entity type is required to be present.
  /// </summary>
  private OptionMatcher EntityTypePropMatcher;
  
  private IMatcher SecurableNamePropMatcher;
  public TSqlAlterSchemaTransferMatcher(IMatcher SchemaNamePropMatcher, OptionMatcher EntityTypePropMatcher, IMatcher SecurableNamePropMatcher)
  {
   this.SchemaNamePropMatcher = SchemaNamePropMatcher;
   this.EntityTypePropMatcher = EntityTypePropMatcher;
   this.SecurableNamePropMatcher = SecurableNamePropMatcher;
  }

  /// <summary>
  /// Short-circuits: the first property whose result is unsuccessful is returned unchanged, so the
  /// caller sees that failure and no later property is evaluated.
  /// </summary>
  public override IMatchResult Match(ICompound compound)
  {
   if (compound is TSqlAlterSchemaTransfer)
   {
    TSqlAlterSchemaTransfer cmpd = (TSqlAlterSchemaTransfer)compound;
    // Starts from a plain success so that Combine always has a left operand, even before the first
    // property result.
    IMatchResult retV_e__ = new MatchResult(true);
    IMatchResult _r_ = default(IMatchResult);
    _r_ = SchemaNamePropMatcher.MatchCompound(cmpd.SchemaName);
    if (!_r_.Success)
    {
     return _r_;
    }
    // Only successful property results reach Combine, so the final result merges exactly the three
    // property results.
    retV_e__ = retV_e__.Combine(_r_);
    if (cmpd.EntityType.HasValue && EntityTypePropMatcher.Specified)
    {
     _r_ = EntityTypePropMatcher.Matcher.MatchCompound(cmpd.EntityType.Value);
    }
    else if (!cmpd.EntityType.HasValue && !EntityTypePropMatcher.Specified)
    {
     _r_ = new MatchResult(true);
    }
    else
    {
     // Presence disagrees (node has an entity type but the matcher expects none, or the reverse),
     // which counts as a failed property.
     _r_ = MatchResult.Fail;
    }
    if (!_r_.Success)
    {
     return _r_;
    }
    retV_e__ = retV_e__.Combine(_r_);
    _r_ = SecurableNamePropMatcher.MatchCompound(cmpd.SecurableName);
    if (!_r_.Success)
    {
     return _r_;
    }
    retV_e__ = retV_e__.Combine(_r_);
    return retV_e__;
   }
   else
   {
    return MatchResult.Fail;
   }
  }

  /// <summary>
  /// Same nesting as Match, but each property may yield several result sets; for instance two
  /// schema-name results, one entity-type pass-through and three securable results per step give
  /// six yielded results.
  /// </summary>
  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
   IMatchResult currBs_j__ = currBs;
   if (compound is TSqlAlterSchemaTransfer)
   {
    TSqlAlterSchemaTransfer cmpd = (TSqlAlterSchemaTransfer)compound;
    foreach (IMatchResult bsff_ta__ in SchemaNamePropMatcher.MultiMatchCompound(cmpd.SchemaName, currBs_j__, ctxt))
    {
	 IEnumerable<IMatchResult> itff_mt__;
	 currBs_j__ = bsff_ta__;
	 if (cmpd.EntityType.HasValue && EntityTypePropMatcher.Specified)
	 {
	  itff_mt__ = EntityTypePropMatcher.Matcher.MultiMatchCompound(cmpd.EntityType.Value, currBs_j__, ctxt);
	 }
	 else if (!cmpd.EntityType.HasValue && !EntityTypePropMatcher.Specified)
	 {
	  itff_mt__ = MatchResult.SingleElementSequence(currBs_j__);
	 }
     else
     {
      // A presence mismatch ends the whole enumeration, because the same mismatch would recur for
      // every schema-name result.
      break;
     }
	 foreach (IMatchResult bsff_ue__ in itff_mt__)
	 {
	  currBs_j__ = bsff_ue__;
      // The innermost level yields directly, so every result has passed all three properties.
      foreach (IMatchResult bsff_vo__ in SecurableNamePropMatcher.MultiMatchCompound(cmpd.SecurableName, currBs_j__, ctxt))
      {
	   currBs_j__ = bsff_vo__;
	   yield return currBs_j__;
	  }
	 }
    }
   }
  }

  /// <summary>
  /// Writes the type name followed by the three property sub-patterns joined with "&amp;", in the
  /// same order used by Match.
  /// </summary>
  public override void GenerateMatchinePattern(StringBuilder builder)
  {
   builder.Append("(");
   builder.Append("TSqlAlterSchemaTransfer _");
   builder.Append(": (");
   builder.Append("(");
   builder.Append("@`_.SchemaName` :");
   SchemaNamePropMatcher.GenerateMatchinePattern(builder);
   builder.Append(")");
   builder.Append("&");
   builder.Append("(");
   builder.Append("@`_.EntityType` :");
   EntityTypePropMatcher.GenerateMatchinePattern(builder);
   builder.Append(")");
   builder.Append("&");
   builder.Append("(");
   builder.Append("@`_.SecurableName` :");
   SecurableNamePropMatcher.GenerateMatchinePattern(builder);
   builder.Append(")");
   builder.Append(")");
   builder.Append(")");
  }
 }



 /// <summary>
 /// Matches a transfer entity type node whose five properties are all optional; each one is
 /// compared as an atom.
 /// </summary>
 public class TSqlTransferEntityTypeMatcher : BaseTypeMatcher
 {
  /// <summary>
  /// Each of these five OptionMatchers pairs an atom matcher with whether its property must be
  /// present.
  /// </summary>
  private OptionMatcher ObjectPropMatcher;
  
  private OptionMatcher TypePropMatcher;
  
  private OptionMatcher XmlPropMatcher;
  
  private OptionMatcher SchemaPropMatcher;
  
  private OptionMatcher CollectionPropMatcher;
  public TSqlTransferEntityTypeMatcher(OptionMatcher ObjectPropMatcher, OptionMatcher TypePropMatcher, OptionMatcher XmlPropMatcher, OptionMatcher SchemaPropMatcher, OptionMatcher CollectionPropMatcher)
  {
   this.ObjectPropMatcher = ObjectPropMatcher;
   this.TypePropMatcher = TypePropMatcher;
   this.XmlPropMatcher = XmlPropMatcher;
   this.SchemaPropMatcher = SchemaPropMatcher;
   this.CollectionPropMatcher = CollectionPropMatcher;
  }

  /// <summary>
  /// Uses MatchAtom instead of MatchCompound because these properties hold atomic values; the same
  /// presence rule and early return apply to each of the five.
  /// </summary>
  public override IMatchResult Match(ICompound compound)
  {
   if (compound is TSqlTransferEntityType)
   {
    TSqlTransferEntityType cmpd = (TSqlTransferEntityType)compound;
    IMatchResult retV_e__ = new MatchResult(true);
    IMatchResult _r_ = default(IMatchResult);
    // With nothing specified and every property absent, all five checks take the pass-through
    // branch and the result is a plain success.
    if (cmpd.Object.HasValue && ObjectPropMatcher.Specified)
    {
     _r_ = ObjectPropMatcher.Matcher.MatchAtom(cmpd.Object.Value);
    }
    else if (!cmpd.Object.HasValue && !ObjectPropMatcher.Specified)
    {
     _r_ = new MatchResult(true);
    }
    else
    {
     _r_ = MatchResult.Fail;
    }
    if (!_r_.Success)
    {
     return _r_;
    }
    // Combine runs only after a success, so failures never get merged into retV_e__.
    retV_e__ = retV_e__.Combine(_r_);
    if (cmpd.Type.HasValue && TypePropMatcher.Specified)
    {
     _r_ = TypePropMatcher.Matcher.MatchAtom(cmpd.Type.Value);
    }
    else if (!cmpd.Type.HasValue && !TypePropMatcher.Specified)
    {
     _r_ = new MatchResult(true);
    }
    else
    {
     _r_ = MatchResult.Fail;
    }
    if (!_r_.Success)
    {
     return _r_;
    }
    retV_e__ = retV_e__.Combine(_r_);
    if (cmpd.Xml.HasValue && XmlPropMatcher.Specified)
    {
     _r_ = XmlPropMatcher.Matcher.MatchAtom(cmpd.Xml.Value);
    }
    else if (!cmpd.Xml.HasValue && !XmlPropMatcher.Specified)
    {
     _r_ = new MatchResult(true);
    }
    else
    {
     _r_ = MatchResult.Fail;
    }
    if (!_r_.Success)
    {
     return _r_;
    }
    retV_e__ = retV_e__.Combine(_r_);
    if (cmpd.Schema.HasValue && SchemaPropMatcher.Specified)
    {
     _r_ = SchemaPropMatcher.Matcher.MatchAtom(cmpd.Schema.Value);
    }
    else if (!cmpd.Schema.HasValue && !SchemaPropMatcher.Specified)
    {
     _r_ = new MatchResult(true);
    }
    else
    {
     _r_ = MatchResult.Fail;
    }
    if (!_r_.Success)
    {
     return _r_;
    }
    retV_e__ = retV_e__.Combine(_r_);
    if (cmpd.Collection.HasValue && CollectionPropMatcher.Specified)
    {
     _r_ = CollectionPropMatcher.Matcher.MatchAtom(cmpd.Collection.Value);
    }
    else if (!cmpd.Collection.HasValue && !CollectionPropMatcher.Specified)
    {
     _r_ = new MatchResult(true);
    }
    else
    {
     _r_ = MatchResult.Fail;
    }
    if (!_r_.Success)
    {
     return _r_;
    }
    retV_e__ = retV_e__.Combine(_r_);
    return retV_e__;
   }
   else
   {
    return MatchResult.Fail;
   }
  }

  /// <summary>
  /// The five optional properties form five nested loops; a mismatch at the outermost level uses
  /// yield break before any loop starts, and deeper levels end the enumeration the same way.
  /// </summary>
  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
   IMatchResult currBs_j__ = currBs;
   if (compound is TSqlTransferEntityType)
   {
    TSqlTransferEntityType cmpd = (TSqlTransferEntityType)compound;
    IEnumerable<IMatchResult> itff_wp__;
    if (cmpd.Object.HasValue && ObjectPropMatcher.Specified)
    {
     itff_wp__ = ObjectPropMatcher.Matcher.MultiMatchAtom(cmpd.Object.Value, currBs_j__, ctxt);
    }
    else if (!cmpd.Object.HasValue && !ObjectPropMatcher.Specified)
    {
     itff_wp__ = MatchResult.SingleElementSequence(currBs_j__);
    }
    else
    {
     // Nothing has been yielded yet, so the sequence is simply empty.
     yield break;
    }
    foreach (IMatchResult bsff_xq__ in itff_wp__)
    {
	 IEnumerable<IMatchResult> itff_yr__;
	 currBs_j__ = bsff_xq__;
	 if (cmpd.Type.HasValue && TypePropMatcher.Specified)
	 {
	  itff_yr__ = TypePropMatcher.Matcher.MultiMatchAtom(cmpd.Type.Value, currBs_j__, ctxt);
	 }
	 else if (!cmpd.Type.HasValue && !TypePropMatcher.Specified)
	 {
	  itff_yr__ = MatchResult.SingleElementSequence(currBs_j__);
	 }
     else
     {
      // This leaves the outermost loop, which is the last statement of the method body, so the
      // effect matches the yield break used at the other levels.
      break;
     }
	 foreach (IMatchResult bsff_z__ in itff_yr__)
	 {
      IEnumerable<IMatchResult> itff_aas__;
	  currBs_j__ = bsff_z__;
	  if (cmpd.Xml.HasValue && XmlPropMatcher.Specified)
	  {
	   itff_aas__ = XmlPropMatcher.Matcher.MultiMatchAtom(cmpd.Xml.Value, currBs_j__, ctxt);
	  }
	  else if (!cmpd.Xml.HasValue && !XmlPropMatcher.Specified)
	  {
	   itff_aas__ = MatchResult.SingleElementSequence(currBs_j__);
	  }
      else
      {
       yield break;
      }
	  foreach (IMatchResult bsff_bac__ in itff_aas__)
	  {
       IEnumerable<IMatchResult> itff_cac__;
	   currBs_j__ = bsff_bac__;
	   if (cmpd.Schema.HasValue && SchemaPropMatcher.Specified)
	   {
	    itff_cac__ = SchemaPropMatcher.Matcher.MultiMatchAtom(cmpd.Schema.Value, currBs_j__, ctxt);
	   }
	   else if (!cmpd.Schema.HasValue && !SchemaPropMatcher.Specified)
	   {
	    itff_cac__ = MatchResult.SingleElementSequence(currBs_j__);
	   }
       else
       {
        yield break;
       }
	   foreach (IMatchResult bsff_dac__ in itff_cac__)
	   {
	    IEnumerable<IMatchResult> itff_eac__;
	    currBs_j__ = bsff_dac__;
	    if (cmpd.Collection.HasValue && CollectionPropMatcher.Specified)
	    {
	     itff_eac__ = CollectionPropMatcher.Matcher.MultiMatchAtom(cmpd.Collection.Value, currBs_j__, ctxt);
	    }
	    else if (!cmpd.Collection.HasValue && !CollectionPropMatcher.Specified)
	    {
	     itff_eac__ = MatchResult.SingleElementSequence(currBs_j__);
	    }
        else
        {
         yield break;
        }
	    // Only the collection level yields; with every property absent on both sides, exactly one
	    // result, the unchanged currBs, comes out.
	    foreach (IMatchResult bsff_fac__ in itff_eac__)
	    {
	     currBs_j__ = bsff_fac__;
         yield return currBs_j__;
	    }
	   }
	  }
	 }
    }
   }
  }

  /// <summary>
  /// Emits the five property sub-patterns in the order Object, Type, Xml, Schema, Collection,
  /// joined with "&amp;".
  /// </summary>
  public override void GenerateMatchinePattern(StringBuilder builder)
  {
   builder.Append("(");
   builder.Append("TSqlTransferEntityType _");
   builder.Append(": (");
   builder.Append("(");
   builder.Append("@`_.Object` :");
   ObjectPropMatcher.GenerateMatchinePattern(builder);
   builder.Append(")");
   builder.Append("&");
   builder.Append("(");
   builder.Append("@`_.Type` :");
   TypePropMatcher.GenerateMatchinePattern(builder);
   builder.Append(")");
   builder.Append("&");
   builder.Append("(");
   builder.Append("@`_.Xml` :");
   XmlPropMatcher.GenerateMatchinePattern(builder);
   builder.Append(")");
   builder.Append("&");
   builder.Append("(");
   builder.Append("@`_.Schema` :");
   SchemaPropMatcher.GenerateMatchinePattern(builder);
   builder.Append(")");
   builder.Append("&");
   builder.Append("(");
   builder.Append("@`_.Collection` :");
   CollectionPropMatcher.GenerateMatchinePattern(builder);
   builder.Append(")");
   builder.Append(")");
   builder.Append(")");
  }
 }



 /// <summary>
 /// Matches an assembly alteration node by its required name and four optional clauses: From, With,
 /// DropFile and AddFile.
 /// </summary>
 public class TSqlAlterAssemblyMatcher : BaseTypeMatcher
 {
  /// <summary>
  /// The name is required, so this is a plain IMatcher with no presence flag.
  /// </summary>
  private IMatcher NamePropMatcher;
  
  private OptionMatcher FromPropMatcher;
  
  private OptionMatcher WithPropMatcher;
  
  private OptionMatcher DropFilePropMatcher;
  
  private OptionMatcher AddFilePropMatcher;
  public TSqlAlterAssemblyMatcher(IMatcher NamePropMatcher, OptionMatcher FromPropMatcher, OptionMatcher WithPropMatcher, OptionMatcher DropFilePropMatcher, OptionMatcher AddFilePropMatcher)
  {
   this.NamePropMatcher = NamePropMatcher;
   this.FromPropMatcher = FromPropMatcher;
   this.WithPropMatcher = WithPropMatcher;
   this.DropFilePropMatcher = DropFilePropMatcher;
   this.AddFilePropMatcher = AddFilePropMatcher;
  }

  /// <summary>
  /// Checks Name first, then From, With, DropFile and AddFile, returning the first unsuccessful
  /// result and otherwise the combination of all five.
  /// </summary>
  public override IMatchResult Match(ICompound compound)
  {
   if (compound is TSqlAlterAssembly)
   {
    TSqlAlterAssembly cmpd = (TSqlAlterAssembly)compound;
    IMatchResult retV_e__ = new MatchResult(true);
    IMatchResult _r_ = default(IMatchResult);
    _r_ = NamePropMatcher.MatchCompound(cmpd.Name);
    if (!_r_.Success)
    {
     return _r_;
    }
    retV_e__ = retV_e__.Combine(_r_);
    if (cmpd.From.HasValue && FromPropMatcher.Specified)
    {
     _r_ = FromPropMatcher.Matcher.MatchCompound(cmpd.From.Value);
    }
    else if (!cmpd.From.HasValue && !FromPropMatcher.Specified)
    {
     _r_ = new MatchResult(true);
    }
    else
    {
     _r_ = MatchResult.Fail;
    }
    if (!_r_.Success)
    {
     return _r_;
    }
    retV_e__ = retV_e__.Combine(_r_);
    if (cmpd.With.HasValue && WithPropMatcher.Specified)
    {
     _r_ = WithPropMatcher.Matcher.MatchCompound(cmpd.With.Value);
    }
    else if (!cmpd.With.HasValue && !WithPropMatcher.Specified)
    {
     _r_ = new MatchResult(true);
    }
    else
    {
     _r_ = MatchResult.Fail;
    }
    if (!_r_.Success)
    {
     return _r_;
    }
    retV_e__ = retV_e__.Combine(_r_);
    // A DropFile clause on the node is matched only if the option matcher is Specified; if both
    // are absent, the step is neutral.
    if (cmpd.DropFile.HasValue && DropFilePropMatcher.Specified)
    {
     _r_ = DropFilePropMatcher.Matcher.MatchCompound(cmpd.DropFile.Value);
    }
    else if (!cmpd.DropFile.HasValue && !DropFilePropMatcher.Specified)
    {
     _r_ = new MatchResult(true);
    }
    else
    {
     _r_ = MatchResult.Fail;
    }
    if (!_r_.Success)
    {
     return _r_;
    }
    retV_e__ = retV_e__.Combine(_r_);
    if (cmpd.AddFile.HasValue && AddFilePropMatcher.Specified)
    {
     _r_ = AddFilePropMatcher.Matcher.MatchCompound(cmpd.AddFile.Value);
    }
    else if (!cmpd.AddFile.HasValue && !AddFilePropMatcher.Specified)
    {
     _r_ = new MatchResult(true);
    }
    else
    {
     _r_ = MatchResult.Fail;
    }
    if (!_r_.Success)
    {
     return _r_;
    }
    retV_e__ = retV_e__.Combine(_r_);
    return retV_e__;
   }
   else
   {
    return MatchResult.Fail;
   }
  }

  /// <summary>
  /// Bindings flow through five nested levels, from Name down to AddFile, and each level starts
  /// from the result produced by the level above.
  /// </summary>
  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
   IMatchResult currBs_j__ = currBs;
   if (compound is TSqlAlterAssembly)
   {
    TSqlAlterAssembly cmpd = (TSqlAlterAssembly)compound;
    foreach (IMatchResult bsff_gac__ in NamePropMatcher.MultiMatchCompound(cmpd.Name, currBs_j__, ctxt))
    {
	 IEnumerable<IMatchResult> itff_hac__;
	 currBs_j__ = bsff_gac__;
	 if (cmpd.From.HasValue && FromPropMatcher.Specified)
	 {
	  itff_hac__ = FromPropMatcher.Matcher.MultiMatchCompound(cmpd.From.Value, currBs_j__, ctxt);
	 }
	 else if (!cmpd.From.HasValue && !FromPropMatcher.Specified)
	 {
	  itff_hac__ = MatchResult.SingleElementSequence(currBs_j__);
	 }
     else
     {
      // Name has already matched at least once here, but a From presence mismatch stops every
      // remaining combination.
      break;
     }
	 foreach (IMatchResult bsff_iac__ in itff_hac__)
	 {
	  IEnumerable<IMatchResult> itff_jac__;
	  currBs_j__ = bsff_iac__;
	  if (cmpd.With.HasValue && WithPropMatcher.Specified)
	  {
	   itff_jac__ = WithPropMatcher.Matcher.MultiMatchCompound(cmpd.With.Value, currBs_j__, ctxt);
	  }
	  else if (!cmpd.With.HasValue && !WithPropMatcher.Specified)
	  {
	   itff_jac__ = MatchResult.SingleElementSequence(currBs_j__);
	  }
      else
      {
       // Ends the iterator outright; any results already yielded for earlier From or Name results
       // remain with the caller.
       yield break;
      }
	  foreach (IMatchResult bsff_kac__ in itff_jac__)
	  {
       IEnumerable<IMatchResult> itff_lac__;
	   currBs_j__ = bsff_kac__;
	   if (cmpd.DropFile.HasValue && DropFilePropMatcher.Specified)
	   {
	    itff_lac__ = DropFilePropMatcher.Matcher.MultiMatchCompound(cmpd.DropFile.Value, currBs_j__, ctxt);
	   }
	   else if (!cmpd.DropFile.HasValue && !DropFilePropMatcher.Specified)
	   {
	    itff_lac__ = MatchResult.SingleElementSequence(currBs_j__);
	   }
       else
       {
        yield break;
       }
	   foreach (IMatchResult bsff_mac__ in itff_lac__)
	   {
        IEnumerable<IMatchResult> itff_nac__;
	    currBs_j__ = bsff_mac__;
	    if (cmpd.AddFile.HasValue && AddFilePropMatcher.Specified)
	    {
	     itff_nac__ = AddFilePropMatcher.Matcher.MultiMatchCompound(cmpd.AddFile.Value, currBs_j__, ctxt);
	    }
	    else if (!cmpd.AddFile.HasValue && !AddFilePropMatcher.Specified)
	    {
	     itff_nac__ = MatchResult.SingleElementSequence(currBs_j__);
	    }
        else
        {
         yield break;
        }
	    foreach (IMatchResult bsff_oac__ in itff_nac__)
	    {
	     currBs_j__ = bsff_oac__;
         yield return currBs_j__;
	    }
	   }
	  }
	 }
    }
   }
  }

  /// <summary>
  /// Pattern order follows the property order of Match so that the text lines up with the checks.
  /// </summary>
  public override void GenerateMatchinePattern(StringBuilder builder)
  {
   builder.Append("(");
   builder.Append("TSqlAlterAssembly _");
   builder.Append(": (");
   builder.Append("(");
   builder.Append("@`_.Name` :");
   NamePropMatcher.GenerateMatchinePattern(builder);
   builder.Append(")");
   builder.Append("&");
   builder.Append("(");
   builder.Append("@`_.From` :");
   FromPropMatcher.GenerateMatchinePattern(builder);
   builder.Append(")");
   builder.Append("&");
   builder.Append("(");
   builder.Append("@`_.With` :");
   WithPropMatcher.GenerateMatchinePattern(builder);
   builder.Append(")");
   builder.Append("&");
   builder.Append("(");
   builder.Append("@`_.DropFile` :");
   DropFilePropMatcher.GenerateMatchinePattern(builder);
   builder.Append(")");
   builder.Append("&");
   builder.Append("(");
   builder.Append("@`_.AddFile` :");
   AddFilePropMatcher.GenerateMatchinePattern(builder);
   builder.Append(")");
   builder.Append(")");
   builder.Append(")");
  }
 }



 /// <summary>
 /// Matches an add-file clause solely through its Files sequence.
 /// </summary>
 public class TSqlAlterAssemblyAddFileMatcher : BaseTypeMatcher
 {
  /// <summary>
  /// A sequence matcher over assembly file elements, driven by a start index and the list itself.
  /// </summary>
  private ISeqMatcher<TSqlAssemblyFile> FilesPropMatcher;
  public TSqlAlterAssemblyAddFileMatcher(ISeqMatcher<TSqlAssemblyFile> FilesPropMatcher)
  {
   this.FilesPropMatcher = FilesPropMatcher;
  }

  public override IMatchResult Match(ICompound compound)
  {
   if (compound is TSqlAlterAssemblyAddFile)
   {
    TSqlAlterAssemblyAddFile cmpd = (TSqlAlterAssemblyAddFile)compound;
    IMatchResult retV_e__ = new MatchResult(true);
    IMatchResult _r_ = default(IMatchResult);
    // Matching begins at index 0, so the sequence matcher sees the whole Files list.
    _r_ = FilesPropMatcher.Match(0, cmpd.Files);
    if (!_r_.Success)
    {
     return _r_;
    }
    retV_e__ = retV_e__.Combine(_r_);
    return retV_e__;
   }
   else
   {
    return MatchResult.Fail;
   }
  }

  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
  {
   IMatchResult currBs_j__ = currBs;
   if (compound is TSqlAlterAssemblyAddFile)
   {
    TSqlAlterAssemblyAddFile cmpd = (TSqlAlterAssemblyAddFile)compound;
    // Each sequence result is yielded as-is, so this level adds no filtering of its own.
    foreach (IMatchResult bsff_pac__ in FilesPropMatcher.MultiMatch(0, cmpd.Files, currBs_j__, ctxt))
    {
	 currBs_j__ = bsff_pac__;
     yield return currBs_j__;
    }
   }
  }

  /// <summary>
  /// A single property, so no "&amp;" separator is emitted.
  /// </summary>
  public override void GenerateMatchinePattern(StringBuilder builder)
  {
   builder.Append("(");
   builder.Append("TSqlAlterAssemblyAddFile _");
   builder.Append(": (");
   builder.Append("(");
   builder.Append("@`_.Files` :");
   FilesPropMatcher.GenerateMatchinePattern(builder);
   builder.Append(")");
   builder.Append(")");
   builder.Append(")");
  }
 }



 public partial class TSqlAlterAssemblyDropFileMatcher : BaseTypeMatcher
 {
  /// <summary>
  /// Optional atom matcher for the All flag; it is paired with a sequence matcher over the
  /// file-name expressions.
  /// </summary>
  private OptionMatcher AllPropMatcher;
  
  private ISeqMatcher<SqlExpr> FileNamesPropMatcher;
  public TSqlAlterAssemblyDropFileMatcher(OptionMatcher AllPropMatcher, ISeqMatcher<SqlExpr> FileNamesPropMatcher)
  {
   this.AllPropMatcher = AllPropMatcher;
   this.FileNamesPropMatcher = FileNamesPropMatcher;
  }

  /// <summary>
  /// Checks the optional All atom first and then the FileNames sequence from index 0; either
  /// failure is returned unchanged.
  /// </summary>
  public override IMatchResult Match(ICompound compound)
  {
   if (compound is TSqlAlterAssemblyDropFile)
   {
    TSqlAlterAssemblyDropFile cmpd = (TSqlAlterAssemblyDropFile)compound;
    IMatchResult retV_e__ = new MatchResult(true);
    IMatchResult _r_ = default(IMatchResult);
    // A DROP FILE node that has All set only matches if AllPropMatcher is Specified, and an unset
    // All requires it to be unspecified.
    if (cmpd.All.HasValue && AllPropMatcher.Specified)
    {
     _r_ = AllPropMatcher.Matcher.MatchAtom(cmpd.All.Value);
    }
    else if (!cmpd.All.HasValue && !AllPropMatcher.Specified)
    {
     _r_ = new MatchResult(true);
    }
    else
    {
     _r_ = MatchResult.Fail;
    }
    if (!_r_.Success)
    {
     return _r_;
    }
    retV_e__ = retV_e__.Combine(_r_);
    // Runs even when All matched, so both All and the file names must agree with the pattern.
    _r_ = FileNamesPropMatcher.Match(0, cmpd.FileNames);
    if (!_r_.Success)
    {
     return _r_;
    }
    retV_e__ = retV_e__.Combine(_r_);
    return retV_e__;
   }
   else
   {
    return MatchResult.Fail;
   }
  }
 }
}
}

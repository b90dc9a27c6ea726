/*
 * Matchers that test whether a node of the Python syntax tree is an import or assert node whose
 * parts meet sub-matchers, each class checking one node type. Match runs every sub-matcher once,
 * in property order, and stops at the first failure; otherwise it folds the partial results
 * together with Combine. MultiMatchCompound takes a starting binding set and threads it through
 * the same properties with nested loops, so each binding one part yields becomes the start for the
 * next part, and every full combination is yielded lazily. GenerateMatchinePattern writes a
 * readable pattern text for the same structure, joining property groups with "&".
 */
using System.Collections.Generic;
using System.Text;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Matching;

namespace Snowflake.SnowConvert.Python.AST.AMG
{
    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    { 
		public partial class PyImportFromAsNameMatcher : BaseTypeMatcher
		{

		  /// <summary>
		  /// Takes the matchers for the optional BackSlash atom, the required Name atom and the
		  /// optional AsName compound; the optional ones are OptionMatcher so that "not specified"
		  /// can demand that the part is absent.
		  /// </summary>
		  public PyImportFromAsNameMatcher(OptionMatcher BackSlashPropMatcher, IMatcher NamePropMatcher, OptionMatcher AsNamePropMatcher)
		  {
		    this.BackSlashPropMatcher = BackSlashPropMatcher; 
		    this.NamePropMatcher = NamePropMatcher; 
		    this.AsNamePropMatcher = AsNamePropMatcher; 
		  }

		  /// <summary>
		  /// Runs BackSlash, then Name, then AsName against their matchers and merges the partial
		  /// results; the first failing part ends the match.
		  /// </summary>
		  public override IMatchResult Match(ICompound compound)
		  {
		    // The type test comes first so that the cast below cannot throw; any other node type
		    // fails outright.
		    if(!(compound is PyImportFromAsName)) return MatchResult.Fail;



		    PyImportFromAsName _ = (PyImportFromAsName)compound;
		    // Starts from an empty success, so Combine only adds what each part contributes.
		    IMatchResult r = new MatchResult(true);
		    IMatchResult rpart;

		    
		    // An optional part matches only when presence agrees with the matcher: present and
		    // specified runs the inner matcher, absent and unspecified succeeds, and either
		    // mismatch fails, e.g. a node with a backslash against an unspecified BackSlash
		    // matcher gives Fail.
		    if(_.BackSlash.HasValue && BackSlashPropMatcher.Specified)
		      rpart = BackSlashPropMatcher.Matcher.MatchAtom(_.BackSlash.Value);
		    else if(!_.BackSlash.HasValue && !BackSlashPropMatcher.Specified)
		      rpart = new MatchResult(true);
		    else
		      rpart = MatchResult.Fail;
		    // The failing part's own result is returned rather than the merged one, so earlier
		    // partial matches are dropped.
		    if(!rpart.Success)
		      return rpart;
		    r = r.Combine(rpart);
		      
		    // Name is not optional, so it is always handed to its matcher.
		    rpart = NamePropMatcher.MatchAtom(_.Name);
		    if(!rpart.Success)
		      return rpart;
		    r = r.Combine(rpart);
		      
		    // Same presence rule as BackSlash, but AsName is a compound and goes through
		    // MatchCompound.
		    if(_.AsName.HasValue && AsNamePropMatcher.Specified)
		      rpart = AsNamePropMatcher.Matcher.MatchCompound(_.AsName.Value);
		    else if(!_.AsName.HasValue && !AsNamePropMatcher.Specified)
		      rpart = new MatchResult(true);
		    else
		      rpart = MatchResult.Fail;
		    if(!rpart.Success)
		      return rpart;
		    r = r.Combine(rpart);
		      

		      return r;
		  }







		  /// <summary>
		  /// Enumerates every way the node can match, starting from the bindings in currBs; unlike
		  /// Match it can yield several results, or none.
		  /// </summary>
		  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		  {
		    // A node of the wrong type yields an empty sequence rather than a failure result.
		    if(!(compound is PyImportFromAsName)) yield break;
		    
			  // r carries the bindings forward; each loop below overwrites it with the current
			  // result before the next part is matched.
			  IMatchResult r = currBs;


		    PyImportFromAsName _ = (PyImportFromAsName)compound;

		    
		    IEnumerable<IMatchResult> bsseq1;
		    
		    // When presence and matcher disagree the whole enumeration ends with no results; when
		    // both are absent, the incoming bindings pass through unchanged as one element.
		    if(_.BackSlash.HasValue && BackSlashPropMatcher.Specified)
		      bsseq1 = BackSlashPropMatcher.Matcher.MultiMatchAtom(_.BackSlash.Value, r, ctxt);
		    else if(!_.BackSlash.HasValue && !BackSlashPropMatcher.Specified)
		      bsseq1 = MatchResult.SingleElementSequence(r);
		    else yield break;
		    // The loops nest, so the counts multiply: if BackSlash yields 2 bindings and Name
		    // yields 3 for each, up to 6 reach the AsName stage.
		    foreach(var r1 in bsseq1)
		    {
		    		r = r1;
		    		
		    
		    IEnumerable<IMatchResult> bsseq2;
		    
		    // Name is matched once per BackSlash binding, starting from that binding.
		    bsseq2 = NamePropMatcher.MultiMatchAtom(_.Name, r, ctxt);
		    foreach(var r2 in bsseq2)
		    {
		    		r = r2;
		    		
		    
		    IEnumerable<IMatchResult> bsseq3;
		    
		    // This presence check depends only on the node and the matcher, not on r, so a
		    // mismatch ends the iterator on the first pass and nothing is yielded at all.
		    if(_.AsName.HasValue && AsNamePropMatcher.Specified)
		      bsseq3 = AsNamePropMatcher.Matcher.MultiMatchCompound(_.AsName.Value, r, ctxt);
		    else if(!_.AsName.HasValue && !AsNamePropMatcher.Specified)
		      bsseq3 = MatchResult.SingleElementSequence(r);
		    else yield break;
		    foreach(var r3 in bsseq3)
		    {
		    		r = r3;
		    		
		    // Each yielded value has passed all three parts in order.
		    yield return r;
		    }
		    }
		    }
		  }



		  /// <summary>
		  /// Writes "(PyImportFromAsName _: (" then one "(@`_.Prop` :" group per property, each
		  /// closed and joined by "&amp;", then two closing parentheses for the two opened at the
		  /// start.
		  /// </summary>
		  public override void GenerateMatchinePattern(StringBuilder builder)
		  {
		    builder.Append("(");
		    builder.Append("PyImportFromAsName _");
		    builder.Append(": (");
  
		    builder.Append("(");
		    builder.Append("@`_.BackSlash` :"); 
		    BackSlashPropMatcher.GenerateMatchinePattern(builder); 
		    builder.Append(")");

		    // "&" marks that both neighbouring groups must hold.
		    builder.Append("&");

		    builder.Append("(");
		    builder.Append("@`_.Name` :"); 
		    NamePropMatcher.GenerateMatchinePattern(builder); 
		    builder.Append(")");

		    builder.Append("&");

		    builder.Append("(");
		    builder.Append("@`_.AsName` :"); 
		    AsNamePropMatcher.GenerateMatchinePattern(builder); 
		    builder.Append(")");


		    // Closes the "(" opened after the colon.
		    builder.Append(")"); //Primer parentesis
		    // Closes the "(" that opened the whole pattern.
		    builder.Append(")"); //Segundo parentesis
		  }
		}

		/// <summary>
		/// Matches a node holding a list of as-name entries by handing the whole list to a sequence
		/// matcher.
		/// </summary>
		public class PyImportFromAsNamesMatcher : BaseTypeMatcher
		{

		  /// <summary>
		  /// A sequence matcher, so it receives the list and a start position rather than one node.
		  /// </summary>
		  private ISeqMatcher<PyImportFromAsName> ImportFromAsNamesPropMatcher;  


		  public PyImportFromAsNamesMatcher(ISeqMatcher<PyImportFromAsName> ImportFromAsNamesPropMatcher)
		  {
		    this.ImportFromAsNamesPropMatcher = ImportFromAsNamesPropMatcher; 
		  }

		  /// <summary>
		  /// The result is the sequence matcher's result over the list, merged into a fresh
		  /// success.
		  /// </summary>
		  public override IMatchResult Match(ICompound compound)
		  {
		    if(!(compound is PyImportFromAsNames)) return MatchResult.Fail;



		    PyImportFromAsNames _ = (PyImportFromAsNames)compound;
		    IMatchResult r = new MatchResult(true);
		    IMatchResult rpart;

		    
		    // Matching begins at index 0 of the list.
		    rpart = ImportFromAsNamesPropMatcher.Match(0, _.ImportFromAsNames);
		    if(!rpart.Success)
		      return rpart;
		    r = r.Combine(rpart);
		      

		      return r;
		  }







		  /// <summary>
		  /// Every binding the sequence matcher produces from index 0 is yielded as it comes.
		  /// </summary>
		  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		  {
		    if(!(compound is PyImportFromAsNames)) yield break;
		    
			  IMatchResult r = currBs;


		    PyImportFromAsNames _ = (PyImportFromAsNames)compound;

		    
		    IEnumerable<IMatchResult> bsseq1;
		    
		    bsseq1 = ImportFromAsNamesPropMatcher.MultiMatch(0, _.ImportFromAsNames, r, ctxt);
		    foreach(var r1 in bsseq1)
		    {
		    		r = r1;
		    		
		    yield return r;
		    }
		  }



		  /// <summary>
		  /// Same pattern layout as above with a single property group, so no "&amp;" is written.
		  /// </summary>
		  public override void GenerateMatchinePattern(StringBuilder builder)
		  {
		    builder.Append("(");
		    builder.Append("PyImportFromAsNames _");
		    builder.Append(": (");
  
		    builder.Append("(");
		    builder.Append("@`_.ImportFromAsNames` :"); 
		    ImportFromAsNamesPropMatcher.GenerateMatchinePattern(builder); 
		    builder.Append(")");


		    builder.Append(")"); //Primer parentesis
		    builder.Append(")"); //Segundo parentesis
		  }
		}

		/// <summary>
		/// Matches a node whose single ImportFromAsNames part is a compound, given to a plain
		/// matcher rather than a sequence matcher.
		/// </summary>
		public class PyImportFromAsNameSeqMatcher : BaseTypeMatcher
		{

		  private IMatcher ImportFromAsNamesPropMatcher;  


		  public PyImportFromAsNameSeqMatcher(IMatcher ImportFromAsNamesPropMatcher)
		  {
		    this.ImportFromAsNamesPropMatcher = ImportFromAsNamesPropMatcher; 
		  }

		  public override IMatchResult Match(ICompound compound)
		  {
		    if(!(compound is PyImportFromAsNameSeq)) return MatchResult.Fail;



		    PyImportFromAsNameSeq _ = (PyImportFromAsNameSeq)compound;
		    IMatchResult r = new MatchResult(true);
		    IMatchResult rpart;

		    
		    // MatchCompound is used here because the property is one node, not a list.
		    rpart = ImportFromAsNamesPropMatcher.MatchCompound(_.ImportFromAsNames);
		    if(!rpart.Success)
		      return rpart;
		    r = r.Combine(rpart);
		      

		      return r;
		  }







		  /// <summary>
		  /// Yields each binding the inner matcher gives for that one property, starting from
		  /// currBs.
		  /// </summary>
		  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		  {
		    if(!(compound is PyImportFromAsNameSeq)) yield break;
		    
			  IMatchResult r = currBs;


		    PyImportFromAsNameSeq _ = (PyImportFromAsNameSeq)compound;

		    
		    IEnumerable<IMatchResult> bsseq1;
		    
		    bsseq1 = ImportFromAsNamesPropMatcher.MultiMatchCompound(_.ImportFromAsNames, r, ctxt);
		    foreach(var r1 in bsseq1)
		    {
		    		r = r1;
		    		
		    yield return r;
		    }
		  }



		  /// <summary>
		  /// One property group, so the pattern has no "&amp;".
		  /// </summary>
		  public override void GenerateMatchinePattern(StringBuilder builder)
		  {
		    builder.Append("(");
		    builder.Append("PyImportFromAsNameSeq _");
		    builder.Append(": (");
  
		    builder.Append("(");
		    builder.Append("@`_.ImportFromAsNames` :"); 
		    ImportFromAsNamesPropMatcher.GenerateMatchinePattern(builder); 
		    builder.Append(")");


		    builder.Append(")"); //Primer parentesis
		    builder.Append(")"); //Segundo parentesis
		  }
		}

		/// <summary>
		/// Matches one list item: an ImportFromAsNames compound followed by an optional Comma atom.
		/// </summary>
		public class PyImportFromAsNamesPSeqMatcher : BaseTypeMatcher
		{

		  private IMatcher ImportFromAsNamesPropMatcher;  

		  /// <summary>
		  /// Specified means a comma must be present; unspecified means it must be absent.
		  /// </summary>
		  private OptionMatcher CommaPropMatcher;  


		  public PyImportFromAsNamesPSeqMatcher(IMatcher ImportFromAsNamesPropMatcher, OptionMatcher CommaPropMatcher)
		  {
		    this.ImportFromAsNamesPropMatcher = ImportFromAsNamesPropMatcher; 
		    this.CommaPropMatcher = CommaPropMatcher; 
		  }

		  /// <summary>
		  /// The item is checked before the comma; either failure returns that part's result.
		  /// </summary>
		  public override IMatchResult Match(ICompound compound)
		  {
		    if(!(compound is PyImportFromAsNamesPSeq)) return MatchResult.Fail;



		    PyImportFromAsNamesPSeq _ = (PyImportFromAsNamesPSeq)compound;
		    IMatchResult r = new MatchResult(true);
		    IMatchResult rpart;

		    
		    rpart = ImportFromAsNamesPropMatcher.MatchCompound(_.ImportFromAsNames);
		    if(!rpart.Success)
		      return rpart;
		    r = r.Combine(rpart);
		      
		    // A trailing item without a comma matches only an unspecified Comma matcher, e.g. a
		    // present comma against an unspecified matcher fails.
		    if(_.Comma.HasValue && CommaPropMatcher.Specified)
		      rpart = CommaPropMatcher.Matcher.MatchAtom(_.Comma.Value);
		    else if(!_.Comma.HasValue && !CommaPropMatcher.Specified)
		      rpart = new MatchResult(true);
		    else
		      rpart = MatchResult.Fail;
		    if(!rpart.Success)
		      return rpart;
		    r = r.Combine(rpart);
		      

		      return r;
		  }







		  /// <summary>
		  /// Comma bindings are enumerated once for each item binding.
		  /// </summary>
		  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		  {
		    if(!(compound is PyImportFromAsNamesPSeq)) yield break;
		    
			  IMatchResult r = currBs;


		    PyImportFromAsNamesPSeq _ = (PyImportFromAsNamesPSeq)compound;

		    
		    IEnumerable<IMatchResult> bsseq1;
		    
		    bsseq1 = ImportFromAsNamesPropMatcher.MultiMatchCompound(_.ImportFromAsNames, r, ctxt);
		    foreach(var r1 in bsseq1)
		    {
		    		r = r1;
		    		
		    
		    IEnumerable<IMatchResult> bsseq2;
		    
		    // A presence mismatch ends the enumeration entirely, since it does not vary with r.
		    if(_.Comma.HasValue && CommaPropMatcher.Specified)
		      bsseq2 = CommaPropMatcher.Matcher.MultiMatchAtom(_.Comma.Value, r, ctxt);
		    else if(!_.Comma.HasValue && !CommaPropMatcher.Specified)
		      bsseq2 = MatchResult.SingleElementSequence(r);
		    else yield break;
		    foreach(var r2 in bsseq2)
		    {
		    		r = r2;
		    		
		    yield return r;
		    }
		    }
		  }



		  /// <summary>
		  /// Two groups, item then Comma, joined by "&amp;".
		  /// </summary>
		  public override void GenerateMatchinePattern(StringBuilder builder)
		  {
		    builder.Append("(");
		    builder.Append("PyImportFromAsNamesPSeq _");
		    builder.Append(": (");
  
		    builder.Append("(");
		    builder.Append("@`_.ImportFromAsNames` :"); 
		    ImportFromAsNamesPropMatcher.GenerateMatchinePattern(builder); 
		    builder.Append(")");

		    builder.Append("&");

		    builder.Append("(");
		    builder.Append("@`_.Comma` :"); 
		    CommaPropMatcher.GenerateMatchinePattern(builder); 
		    builder.Append(")");


		    builder.Append(")"); //Primer parentesis
		    builder.Append(")"); //Segundo parentesis
		  }
		}

		/// <summary>
		/// Matches the star form, which has no parts to check, so only the node type matters.
		/// </summary>
		public class PyImportFromAsStarMatcher : BaseTypeMatcher
		{

		  public PyImportFromAsStarMatcher()
		  {
		  }

		  /// <summary>
		  /// Any node of this type succeeds with an empty result.
		  /// </summary>
		  public override IMatchResult Match(ICompound compound)
		  {
		    if(!(compound is PyImportFromAsStar)) return MatchResult.Fail;



		    PyImportFromAsStar _ = (PyImportFromAsStar)compound;
		    IMatchResult r = new MatchResult(true);







		      return r;
		  }







		  /// <summary>
		  /// Yields the incoming bindings unchanged exactly once for a node of this type, and
		  /// nothing otherwise.
		  /// </summary>
		  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		  {
		    if(!(compound is PyImportFromAsStar)) yield break;
		    
			  IMatchResult r = currBs;


		    PyImportFromAsStar _ = (PyImportFromAsStar)compound;







		    yield return r;
		  }



		  /// <summary>
		  /// With no properties only one parenthesis is opened, so only one is closed.
		  /// </summary>
		  public override void GenerateMatchinePattern(StringBuilder builder)
		  {
		    builder.Append("(");
		    builder.Append("PyImportFromAsStar _");


		    builder.Append(")"); //Primer parentesis
		  }
		}

		/// <summary>
		/// Matches a form made of a list of dot-or-ellipsis items followed by the import targets.
		/// </summary>
		public class PyImportFromDotMatcher : BaseTypeMatcher
		{

		  private ISeqMatcher<PyDotOrEllipsis> DotOrEllipsisPropMatcher;  

		  private IMatcher ImportFromTargetsPropMatcher;  


		  public PyImportFromDotMatcher(ISeqMatcher<PyDotOrEllipsis> DotOrEllipsisPropMatcher, IMatcher ImportFromTargetsPropMatcher)
		  {
		    this.DotOrEllipsisPropMatcher = DotOrEllipsisPropMatcher; 
		    this.ImportFromTargetsPropMatcher = ImportFromTargetsPropMatcher; 
		  }

		  public override IMatchResult Match(ICompound compound)
		  {
		    if(!(compound is PyImportFromDot)) return MatchResult.Fail;



		    PyImportFromDot _ = (PyImportFromDot)compound;
		    IMatchResult r = new MatchResult(true);
		    IMatchResult rpart;

		    
		    // The dot list goes to a sequence matcher from index 0; the targets are tried only if
		    // it succeeds.
		    rpart = DotOrEllipsisPropMatcher.Match(0, _.DotOrEllipsis);
		    if(!rpart.Success)
		      return rpart;
		    r = r.Combine(rpart);
		      
		    rpart = ImportFromTargetsPropMatcher.MatchCompound(_.ImportFromTargets);
		    if(!rpart.Success)
		      return rpart;
		    r = r.Combine(rpart);
		      

		      return r;
		  }







		  /// <summary>
		  /// Targets are enumerated from each binding the dot list yields, so result counts
		  /// multiply across the two stages.
		  /// </summary>
		  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		  {
		    if(!(compound is PyImportFromDot)) yield break;
		    
			  IMatchResult r = currBs;


		    PyImportFromDot _ = (PyImportFromDot)compound;

		    
		    IEnumerable<IMatchResult> bsseq1;
		    
		    bsseq1 = DotOrEllipsisPropMatcher.MultiMatch(0, _.DotOrEllipsis, r, ctxt);
		    foreach(var r1 in bsseq1)
		    {
		    		r = r1;
		    		
		    
		    IEnumerable<IMatchResult> bsseq2;
		    
		    bsseq2 = ImportFromTargetsPropMatcher.MultiMatchCompound(_.ImportFromTargets, r, ctxt);
		    foreach(var r2 in bsseq2)
		    {
		    		r = r2;
		    		
		    yield return r;
		    }
		    }
		  }



		  /// <summary>
		  /// Two groups, dots then targets, joined by "&amp;".
		  /// </summary>
		  public override void GenerateMatchinePattern(StringBuilder builder)
		  {
		    builder.Append("(");
		    builder.Append("PyImportFromDot _");
		    builder.Append(": (");
  
		    builder.Append("(");
		    builder.Append("@`_.DotOrEllipsis` :"); 
		    DotOrEllipsisPropMatcher.GenerateMatchinePattern(builder); 
		    builder.Append(")");

		    builder.Append("&");

		    builder.Append("(");
		    builder.Append("@`_.ImportFromTargets` :"); 
		    ImportFromTargetsPropMatcher.GenerateMatchinePattern(builder); 
		    builder.Append(")");


		    builder.Append(")"); //Primer parentesis
		    builder.Append(")"); //Segundo parentesis
		  }
		}

		/// <summary>
		/// Matches dots, then a dotted name, then an optional backslash, then targets, in that
		/// fixed order.
		/// </summary>
		public class PyImportFromDotNameMatcher : BaseTypeMatcher
		{

		  private ISeqMatcher<PyDotOrEllipsis> DotOrEllipsisPropMatcher;  

		  private IMatcher DottedNamePropMatcher;  

		  /// <summary>
		  /// Follows the same presence rule as the other optional matchers.
		  /// </summary>
		  private OptionMatcher BackSlashPropMatcher;  

		  private IMatcher ImportFromTargetsPropMatcher;  


		  public PyImportFromDotNameMatcher(ISeqMatcher<PyDotOrEllipsis> DotOrEllipsisPropMatcher, IMatcher DottedNamePropMatcher, OptionMatcher BackSlashPropMatcher, IMatcher ImportFromTargetsPropMatcher)
		  {
		    this.DotOrEllipsisPropMatcher = DotOrEllipsisPropMatcher; 
		    this.DottedNamePropMatcher = DottedNamePropMatcher; 
		    this.BackSlashPropMatcher = BackSlashPropMatcher; 
		    this.ImportFromTargetsPropMatcher = ImportFromTargetsPropMatcher; 
		  }

		  /// <summary>
		  /// Four checks run in order and the first failure is returned at once.
		  /// </summary>
		  public override IMatchResult Match(ICompound compound)
		  {
		    if(!(compound is PyImportFromDotName)) return MatchResult.Fail;



		    PyImportFromDotName _ = (PyImportFromDotName)compound;
		    IMatchResult r = new MatchResult(true);
		    IMatchResult rpart;

		    
		    rpart = DotOrEllipsisPropMatcher.Match(0, _.DotOrEllipsis);
		    if(!rpart.Success)
		      return rpart;
		    r = r.Combine(rpart);
		      
		    rpart = DottedNamePropMatcher.MatchCompound(_.DottedName);
		    if(!rpart.Success)
		      return rpart;
		    r = r.Combine(rpart);
		      
		    // The optional backslash is checked only after the dot list and dotted name have
		    // matched.
		    if(_.BackSlash.HasValue && BackSlashPropMatcher.Specified)
		      rpart = BackSlashPropMatcher.Matcher.MatchAtom(_.BackSlash.Value);
		    else if(!_.BackSlash.HasValue && !BackSlashPropMatcher.Specified)
		      rpart = new MatchResult(true);
		    else
		      rpart = MatchResult.Fail;
		    if(!rpart.Success)
		      return rpart;
		    r = r.Combine(rpart);
		      
		    rpart = ImportFromTargetsPropMatcher.MatchCompound(_.ImportFromTargets);
		    if(!rpart.Success)
		      return rpart;
		    r = r.Combine(rpart);
		      

		      return r;
		  }







		  /// <summary>
		  /// Four nested stages; each one starts from a binding produced by the stage before it.
		  /// </summary>
		  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		  {
		    if(!(compound is PyImportFromDotName)) yield break;
		    
			  IMatchResult r = currBs;


		    PyImportFromDotName _ = (PyImportFromDotName)compound;

		    
		    IEnumerable<IMatchResult> bsseq1;
		    
		    bsseq1 = DotOrEllipsisPropMatcher.MultiMatch(0, _.DotOrEllipsis, r, ctxt);
		    foreach(var r1 in bsseq1)
		    {
		    		r = r1;
		    		
		    
		    IEnumerable<IMatchResult> bsseq2;
		    
		    bsseq2 = DottedNamePropMatcher.MultiMatchCompound(_.DottedName, r, ctxt);
		    foreach(var r2 in bsseq2)
		    {
		    		r = r2;
		    		
		    
		    IEnumerable<IMatchResult> bsseq3;
		    
		    // A backslash presence mismatch ends the whole enumeration; it occurs on the first
		    // pass because it does not depend on r.
		    if(_.BackSlash.HasValue && BackSlashPropMatcher.Specified)
		      bsseq3 = BackSlashPropMatcher.Matcher.MultiMatchAtom(_.BackSlash.Value, r, ctxt);
		    else if(!_.BackSlash.HasValue && !BackSlashPropMatcher.Specified)
		      bsseq3 = MatchResult.SingleElementSequence(r);
		    else yield break;
		    foreach(var r3 in bsseq3)
		    {
		    		r = r3;
		    		
		    
		    IEnumerable<IMatchResult> bsseq4;
		    
		    bsseq4 = ImportFromTargetsPropMatcher.MultiMatchCompound(_.ImportFromTargets, r, ctxt);
		    foreach(var r4 in bsseq4)
		    {
		    		r = r4;
		    		
		    // Only bindings that passed all four stages are yielded.
		    yield return r;
		    }
		    }
		    }
		    }
		  }



		  /// <summary>
		  /// Four groups joined by "&amp;", in the same order as the checks.
		  /// </summary>
		  public override void GenerateMatchinePattern(StringBuilder builder)
		  {
		    builder.Append("(");
		    builder.Append("PyImportFromDotName _");
		    builder.Append(": (");
  
		    builder.Append("(");
		    builder.Append("@`_.DotOrEllipsis` :"); 
		    DotOrEllipsisPropMatcher.GenerateMatchinePattern(builder); 
		    builder.Append(")");

		    builder.Append("&");

		    builder.Append("(");
		    builder.Append("@`_.DottedName` :"); 
		    DottedNamePropMatcher.GenerateMatchinePattern(builder); 
		    builder.Append(")");

		    builder.Append("&");

		    builder.Append("(");
		    builder.Append("@`_.BackSlash` :"); 
		    BackSlashPropMatcher.GenerateMatchinePattern(builder); 
		    builder.Append(")");

		    builder.Append("&");

		    builder.Append("(");
		    builder.Append("@`_.ImportFromTargets` :"); 
		    ImportFromTargetsPropMatcher.GenerateMatchinePattern(builder); 
		    builder.Append(")");


		    builder.Append(")"); //Primer parentesis
		    builder.Append(")"); //Segundo parentesis
		  }
		}

		/// <summary>
		/// Matches a plain import statement by handing its list of dotted as-names to a sequence
		/// matcher.
		/// </summary>
		public class PyImportNameMatcher : BaseTypeMatcher
		{

		  private ISeqMatcher<PyDottedAsName> DottedAsNamesPropMatcher;  


		  public PyImportNameMatcher(ISeqMatcher<PyDottedAsName> DottedAsNamesPropMatcher)
		  {
		    this.DottedAsNamesPropMatcher = DottedAsNamesPropMatcher; 
		  }

		  public override IMatchResult Match(ICompound compound)
		  {
		    if(!(compound is PyImportName)) return MatchResult.Fail;



		    PyImportName _ = (PyImportName)compound;
		    IMatchResult r = new MatchResult(true);
		    IMatchResult rpart;

		    
		    // The list is matched from index 0 and the result merged into a fresh success.
		    rpart = DottedAsNamesPropMatcher.Match(0, _.DottedAsNames);
		    if(!rpart.Success)
		      return rpart;
		    r = r.Combine(rpart);
		      

		      return r;
		  }







		  public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
		  {
		    if(!(compound is PyImportName)) yield break;
		    
			  IMatchResult r = currBs;


		    PyImportName _ = (PyImportName)compound;

		    
		    IEnumerable<IMatchResult> bsseq1;
		    
		    // Each binding the sequence matcher yields from currBs is passed on unchanged.
		    bsseq1 = DottedAsNamesPropMatcher.MultiMatch(0, _.DottedAsNames, r, ctxt);
		    foreach(var r1 in bsseq1)
		    {
		    		r = r1;
		    		
		    yield return r;
		    }
		  }



		  public override void GenerateMatchinePattern(StringBuilder builder)
		  {
		    builder.Append("(");
		    builder.Append("PyImportName _");
		    builder.Append(": (");
  
		    builder.Append("(");
		    builder.Append("@`_.DottedAsNames` :"); 
		    DottedAsNamesPropMatcher.GenerateMatchinePattern(builder); 
		    builder.Append(")");


		    builder.Append(")"); //Primer parentesis
		    builder.Append(")"); //Segundo parentesis
		  }
		}

		public partial class PyAssertStatMatcher : BaseTypeMatcher
		{

		  /// <summary>
		  /// Matcher for the required asserted expression.
		  /// </summary>
		  private IMatcher ExprPropMatcher;  

		  /// <summary>
		  /// Matcher for the optional comma-and-expression part; unspecified demands that the part
		  /// is absent.
		  /// </summary>
		  private OptionMatcher CommaExprPropMatcher;  


		  public PyAssertStatMatcher(IMatcher ExprPropMatcher, OptionMatcher CommaExprPropMatcher)
		  {
		    this.ExprPropMatcher = ExprPropMatcher; 
		    this.CommaExprPropMatcher = CommaExprPropMatcher; 
		  }

		  /// <summary>
		  /// Checks the expression first and then the optional part, returning the first failing
		  /// result.
		  /// </summary>
		  public override IMatchResult Match(ICompound compound)
		  {
		    if(!(compound is PyAssertStat)) return MatchResult.Fail;



		    PyAssertStat _ = (PyAssertStat)compound;
		    IMatchResult r = new MatchResult(true);
		    IMatchResult rpart;

		    
		    rpart = ExprPropMatcher.MatchCompound(_.Expr);
		    if(!rpart.Success)
		      return rpart;
		    r = r.Combine(rpart);
		      
		    // Present and specified runs MatchCompound on the value, absent and unspecified
		    // succeeds, and any mismatch fails.
		    if(_.CommaExpr.HasValue && CommaExprPropMatcher.Specified)
		      rpart = CommaExprPropMatcher.Matcher.MatchCompound(_.CommaExpr.Value);
		    else if(!_.CommaExpr.HasValue && !CommaExprPropMatcher.Specified)
		      rpart = new MatchResult(true);
		    else
		      rpart = MatchResult.Fail;
		    if(!rpart.Success)
		      return rpart;
		    r = r.Combine(rpart);
		      

		      return r;
		  }
		}

  }
}

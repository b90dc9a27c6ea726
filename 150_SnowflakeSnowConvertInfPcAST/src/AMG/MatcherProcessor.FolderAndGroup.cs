/*
 * Decides whether an AST node is a folder and whether its properties fit a pattern built from
 * per-property matchers, and writes that pattern back out as text. The folder matcher is built
 * with one matcher per folder property and uses them in a fixed order: the name, then six optional
 * properties, then nineteen sequence properties. Match gives one combined result and stops at the
 * first property that fails. MultiMatchCompound lazily lists every combination of alternative
 * results, threading each partial result into the next property. GenerateMatchinePattern prints
 * the same properties in that same order, and the group matcher here only stores its five property
 * matchers.
 */
namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    using System.Text;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools.Matching;
    using Snowflake.SnowConvert.InfPc.AST;

    public abstract partial class MatcherProcessor : BaseMatcherProcessor
    {
        public partial class InfPcFolderMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Stores one matcher per folder property, and Match, MultiMatchCompound and
            /// GenerateMatchinePattern later read them. The name matcher is a plain IMatcher, so
            /// the name is always matched. Description, Shared, Owner, Group, Permissions and Uuid
            /// use OptionMatcher, which carries a Specified flag alongside its inner Matcher. The
            /// collection properties use ISeqMatcher typed to their element class, so each one
            /// matches a whole list rather than a single node. Nothing is checked or copied here,
            /// so a null argument is stored as it is.
            /// </summary>
            public InfPcFolderMatcher(IMatcher NamePropMatcher, OptionMatcher DescriptionPropMatcher, OptionMatcher SharedPropMatcher, OptionMatcher OwnerPropMatcher, OptionMatcher GroupPropMatcher, OptionMatcher PermissionsPropMatcher, OptionMatcher UuidPropMatcher, ISeqMatcher<InfPcSourceElement> SourcesPropMatcher, ISeqMatcher<InfPcTarget> TargetsPropMatcher, ISeqMatcher<InfPcTransformation> TransformationsPropMatcher, ISeqMatcher<InfPcMapping> MappingsPropMatcher, ISeqMatcher<InfPcMapplet> MappletsPropMatcher, ISeqMatcher<InfPcShortcut> ShortcutsPropMatcher, ISeqMatcher<InfPcSession> SessionsPropMatcher, ISeqMatcher<InfPcWorklet> WorkletsPropMatcher, ISeqMatcher<InfPcWorkflow> WorkflowsPropMatcher, ISeqMatcher<InfPcConfig> ConfigsPropMatcher, ISeqMatcher<InfPcScheduler> SchedulersPropMatcher, ISeqMatcher<InfPcTask> TasksPropMatcher, ISeqMatcher<InfPcExprMacro> ExprMacrosPropMatcher, ISeqMatcher<InfPcSessionExtension> SessionExtensionsPropMatcher, ISeqMatcher<InfPcSessionComponent> SessionComponentsPropMatcher, ISeqMatcher<InfPcInstanceElement> InstancesPropMatcher, ISeqMatcher<InfPcConnectionReference> ConnectionReferencesPropMatcher, ISeqMatcher<InfPcAttribute> AttributesPropMatcher, ISeqMatcher<InfPcMetadataExtension> MetadataExtensionsPropMatcher)
            {
                // Each assignment copies the parameter into the member of the same name; the this
                // qualifier is needed because the parameters use the member names.
                this.NamePropMatcher = NamePropMatcher;
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.SharedPropMatcher = SharedPropMatcher;
                this.OwnerPropMatcher = OwnerPropMatcher;
                this.GroupPropMatcher = GroupPropMatcher;
                this.PermissionsPropMatcher = PermissionsPropMatcher;
                this.UuidPropMatcher = UuidPropMatcher;
                this.SourcesPropMatcher = SourcesPropMatcher;
                this.TargetsPropMatcher = TargetsPropMatcher;
                this.TransformationsPropMatcher = TransformationsPropMatcher;
                this.MappingsPropMatcher = MappingsPropMatcher;
                this.MappletsPropMatcher = MappletsPropMatcher;
                this.ShortcutsPropMatcher = ShortcutsPropMatcher;
                this.SessionsPropMatcher = SessionsPropMatcher;
                this.WorkletsPropMatcher = WorkletsPropMatcher;
                this.WorkflowsPropMatcher = WorkflowsPropMatcher;
                this.ConfigsPropMatcher = ConfigsPropMatcher;
                this.SchedulersPropMatcher = SchedulersPropMatcher;
                this.TasksPropMatcher = TasksPropMatcher;
                this.ExprMacrosPropMatcher = ExprMacrosPropMatcher;
                this.SessionExtensionsPropMatcher = SessionExtensionsPropMatcher;
                this.SessionComponentsPropMatcher = SessionComponentsPropMatcher;
                this.InstancesPropMatcher = InstancesPropMatcher;
                this.ConnectionReferencesPropMatcher = ConnectionReferencesPropMatcher;
                this.AttributesPropMatcher = AttributesPropMatcher;
                this.MetadataExtensionsPropMatcher = MetadataExtensionsPropMatcher;
            }

            /// <summary>
            /// Tests a node against the pattern and returns a single result. It first checks that
            /// the node is an InfPcFolder. It then goes through the properties in the same order as
            /// the constructor, merging each successful sub-result into d with Combine. The first
            /// failing sub-result is returned as it is, so results gathered before it are not
            /// returned and later properties are never examined. For example, if the name matches
            /// but Shared fails, the Shared failure comes back and the sequence properties are not
            /// looked at.
            /// </summary>
            public override IMatchResult Match(ICompound compound)
            {
                // d is the running combined result; it is only returned whole once every property
                // has succeeded, or as the plain failure for a node of another type.
                IMatchResult d;
                // Any node that is not a folder skips all property checks and falls through to the
                // failure result at the end.
                if (compound is InfPcFolder)
                {
                    IMatchResult i;
                    InfPcFolder p = (InfPcFolder)compound;
                    // Starts from a success with nothing in it, so each later Combine merges into
                    // a successful result.
                    d = new MatchResult( true );
                    // The name is not optional, so its matcher is always applied to p.Name.
                    i = NamePropMatcher.MatchCompound( p.Name );
                    if( !i.Success )
                    {
                        return i;
                    }
                    d = d.Combine( i );
                    // Optional properties follow a three-way rule. If the folder has a value and
                    // the pattern specifies one, the inner matcher decides. If both are absent,
                    // the check succeeds with an empty result. If only one side is present, it
                    // fails. For example, a folder with no description checked against a pattern
                    // that names one fails here, and so does a folder with a description checked
                    // against a pattern that leaves it unspecified.
                    if( p.Description.HasValue && DescriptionPropMatcher.Specified )
                    {
                        i = DescriptionPropMatcher.Matcher.MatchCompound( p.Description.Value );
                    }
                    else if( !p.Description.HasValue && !DescriptionPropMatcher.Specified )
                    {
                        // Both sides absent counts as agreement; this empty success is combined
                        // into d like any other result.
                        i = new MatchResult( true );
                    }
                    else
                    {
                        // Presence differs between the folder and the pattern, so the shared
                        // failure value is used and returned by the next check.
                        i = MatchResult.Fail;
                    }
                    // The same check-return-combine pattern is repeated after every property
                    // below, which keeps the order of evaluation equal to the order of properties.
                    if( !i.Success )
                    {
                        return i;
                    }
                    d = d.Combine( i );
                    // Shared, Owner, Group, Permissions and Uuid below follow the same presence
                    // rule as Description, each with its own OptionMatcher.
                    if( p.Shared.HasValue && SharedPropMatcher.Specified )
                    {
                        i = SharedPropMatcher.Matcher.MatchCompound( p.Shared.Value );
                    }
                    else if( !p.Shared.HasValue && !SharedPropMatcher.Specified )
                    {
                        i = new MatchResult( true );
                    }
                    else
                    {
                        i = MatchResult.Fail;
                    }
                    if( !i.Success )
                    {
                        return i;
                    }
                    d = d.Combine( i );
                    if( p.Owner.HasValue && OwnerPropMatcher.Specified )
                    {
                        i = OwnerPropMatcher.Matcher.MatchCompound( p.Owner.Value );
                    }
                    else if( !p.Owner.HasValue && !OwnerPropMatcher.Specified )
                    {
                        i = new MatchResult( true );
                    }
                    else
                    {
                        i = MatchResult.Fail;
                    }
                    if( !i.Success )
                    {
                        return i;
                    }
                    d = d.Combine( i );
                    if( p.Group.HasValue && GroupPropMatcher.Specified )
                    {
                        i = GroupPropMatcher.Matcher.MatchCompound( p.Group.Value );
                    }
                    else if( !p.Group.HasValue && !GroupPropMatcher.Specified )
                    {
                        i = new MatchResult( true );
                    }
                    else
                    {
                        i = MatchResult.Fail;
                    }
                    if( !i.Success )
                    {
                        return i;
                    }
                    d = d.Combine( i );
                    if( p.Permissions.HasValue && PermissionsPropMatcher.Specified )
                    {
                        i = PermissionsPropMatcher.Matcher.MatchCompound( p.Permissions.Value );
                    }
                    else if( !p.Permissions.HasValue && !PermissionsPropMatcher.Specified )
                    {
                        i = new MatchResult( true );
                    }
                    else
                    {
                        i = MatchResult.Fail;
                    }
                    if( !i.Success )
                    {
                        return i;
                    }
                    d = d.Combine( i );
                    if( p.Uuid.HasValue && UuidPropMatcher.Specified )
                    {
                        i = UuidPropMatcher.Matcher.MatchCompound( p.Uuid.Value );
                    }
                    else if( !p.Uuid.HasValue && !UuidPropMatcher.Specified )
                    {
                        i = new MatchResult( true );
                    }
                    else
                    {
                        i = MatchResult.Fail;
                    }
                    if( !i.Success )
                    {
                        return i;
                    }
                    d = d.Combine( i );
                    // From here on each collection is handed whole to its sequence matcher,
                    // starting at 0. There is no presence check, so an empty list is passed on
                    // like any other and the sequence matcher decides whether it fits.
                    i = SourcesPropMatcher.Match( 0, p.Sources );
                    if( !i.Success )
                    {
                        return i;
                    }
                    d = d.Combine( i );
                    i = TargetsPropMatcher.Match( 0, p.Targets );
                    if( !i.Success )
                    {
                        return i;
                    }
                    d = d.Combine( i );
                    // The sequence properties are tried in a fixed order: Sources, Targets,
                    // Transformations, Mappings, Mapplets, Shortcuts, Sessions, Worklets,
                    // Workflows, Configs, Schedulers, Tasks, ExprMacros, SessionExtensions,
                    // SessionComponents, Instances, ConnectionReferences, Attributes,
                    // MetadataExtensions.
                    i = TransformationsPropMatcher.Match( 0, p.Transformations );
                    if( !i.Success )
                    {
                        return i;
                    }
                    d = d.Combine( i );
                    i = MappingsPropMatcher.Match( 0, p.Mappings );
                    if( !i.Success )
                    {
                        return i;
                    }
                    d = d.Combine( i );
                    i = MappletsPropMatcher.Match( 0, p.Mapplets );
                    if( !i.Success )
                    {
                        return i;
                    }
                    d = d.Combine( i );
                    i = ShortcutsPropMatcher.Match( 0, p.Shortcuts );
                    if( !i.Success )
                    {
                        return i;
                    }
                    d = d.Combine( i );
                    i = SessionsPropMatcher.Match( 0, p.Sessions );
                    if( !i.Success )
                    {
                        return i;
                    }
                    d = d.Combine( i );
                    i = WorkletsPropMatcher.Match( 0, p.Worklets );
                    if( !i.Success )
                    {
                        return i;
                    }
                    d = d.Combine( i );
                    i = WorkflowsPropMatcher.Match( 0, p.Workflows );
                    if( !i.Success )
                    {
                        return i;
                    }
                    d = d.Combine( i );
                    i = ConfigsPropMatcher.Match( 0, p.Configs );
                    if( !i.Success )
                    {
                        return i;
                    }
                    d = d.Combine( i );
                    i = SchedulersPropMatcher.Match( 0, p.Schedulers );
                    if( !i.Success )
                    {
                        return i;
                    }
                    d = d.Combine( i );
                    i = TasksPropMatcher.Match( 0, p.Tasks );
                    if( !i.Success )
                    {
                        return i;
                    }
                    d = d.Combine( i );
                    i = ExprMacrosPropMatcher.Match( 0, p.ExprMacros );
                    if( !i.Success )
                    {
                        return i;
                    }
                    d = d.Combine( i );
                    i = SessionExtensionsPropMatcher.Match( 0, p.SessionExtensions );
                    if( !i.Success )
                    {
                        return i;
                    }
                    d = d.Combine( i );
                    i = SessionComponentsPropMatcher.Match( 0, p.SessionComponents );
                    if( !i.Success )
                    {
                        return i;
                    }
                    d = d.Combine( i );
                    i = InstancesPropMatcher.Match( 0, p.Instances );
                    if( !i.Success )
                    {
                        return i;
                    }
                    d = d.Combine( i );
                    i = ConnectionReferencesPropMatcher.Match( 0, p.ConnectionReferences );
                    if( !i.Success )
                    {
                        return i;
                    }
                    d = d.Combine( i );
                    i = AttributesPropMatcher.Match( 0, p.Attributes );
                    if( !i.Success )
                    {
                        return i;
                    }
                    d = d.Combine( i );
                    i = MetadataExtensionsPropMatcher.Match( 0, p.MetadataExtensions );
                    if( !i.Success )
                    {
                        return i;
                    }
                    // After the last sequence property d holds every sub-result merged, and this
                    // success is what the method returns.
                    d = d.Combine( i );
                }
                else
                {
                    // A node of any other type fails at once, without consulting any property
                    // matcher.
                    d = MatchResult.Fail;
                }
                return d;
            }

            /// <summary>
            /// Lists every way the folder can match, as a lazy iterator. Each property's matcher
            /// may produce several alternative results. The loops nest in property order, and each
            /// level passes the result it is currently on (xi) to the next property's matcher. That
            /// makes the output a depth-first product: every result yielded has passed through one
            /// alternative of each property. If currBs is not a folder, or any level produces
            /// nothing, nothing is yielded. Nothing runs until the caller starts enumerating.
            /// </summary>
            public override IEnumerable<IMatchResult> MultiMatchCompound(ICompound compound, IMatchResult currBs, IMatchContext ctxt)
            {
                // xi starts as the caller's result and is overwritten at each level with the
                // alternative being explored. Inner calls receive it as an argument when they are
                // made, so later reassignments do not change sequences that already exist.
                IMatchResult xi = currBs;
                // A node of any other type skips the whole body, so the iterator ends without
                // yielding anything.
                if (compound is InfPcFolder)
                {
                    InfPcFolder c = (InfPcFolder)compound;
                    // The outermost loop runs over the name alternatives; every deeper level runs
                    // once for each of them.
                    foreach (IMatchResult emr in this.NamePropMatcher.MultiMatchCompound(c.Name, xi, ctxt))
                    {
                        IEnumerable<IMatchResult> yi;
                        xi = emr;
                        // This uses the same presence rule as Match, but the both-absent case
                        // yields the incoming result unchanged through a one-element sequence, so
                        // the nesting below still runs once.
                        if (c.Description.HasValue && this.DescriptionPropMatcher.Specified)
                        {
                            yi = this.DescriptionPropMatcher.Matcher.MultiMatchCompound(c.Description.Value, xi, ctxt);
                        }
                        else if (!c.Description.HasValue && !this.DescriptionPropMatcher.Specified)
                        {
                            // Wrapping xi keeps the loop shape the same whether or not the
                            // property is matched, and passes the current bindings on untouched.
                            yi = MatchResult.SingleElementSequence(xi);
                        }
                        else
                        {
                            // On a presence mismatch this break leaves the loop over name results.
                            // Nothing follows that loop, so the iterator ends without yielding.
                            // The mismatch depends only on the folder and the matcher
                            // configuration, not on xi, so it shows up on the first pass before
                            // anything has been yielded.
                            break;
                        }
                        foreach (IMatchResult emq in yi)
                        {
                            IEnumerable<IMatchResult> crc;
                            xi = emq;
                            if (c.Shared.HasValue && this.SharedPropMatcher.Specified)
                            {
                                crc = this.SharedPropMatcher.Matcher.MultiMatchCompound(c.Shared.Value, xi, ctxt);
                            }
                            else if (!c.Shared.HasValue && !this.SharedPropMatcher.Specified)
                            {
                                crc = MatchResult.SingleElementSequence(xi);
                            }
                            else
                            {
                                // The deeper optional properties use yield break, which ends the
                                // whole iterator. As with Description, the condition does not
                                // depend on the current alternative, so it trips before any result
                                // has been produced.
                                yield break;
                            }
                            foreach (IMatchResult emp in crc)
                            {
                                IEnumerable<IMatchResult> ctx;
                                xi = emp;
                                if (c.Owner.HasValue && this.OwnerPropMatcher.Specified)
                                {
                                    ctx = this.OwnerPropMatcher.Matcher.MultiMatchCompound(c.Owner.Value, xi, ctxt);
                                }
                                else if (!c.Owner.HasValue && !this.OwnerPropMatcher.Specified)
                                {
                                    ctx = MatchResult.SingleElementSequence(xi);
                                }
                                else
                                {
                                    yield break;
                                }
                                foreach (IMatchResult emo in ctx)
                                {
                                    IEnumerable<IMatchResult> cri;
                                    xi = emo;
                                    if (c.Group.HasValue && this.GroupPropMatcher.Specified)
                                    {
                                        cri = this.GroupPropMatcher.Matcher.MultiMatchCompound(c.Group.Value, xi, ctxt);
                                    }
                                    else if (!c.Group.HasValue && !this.GroupPropMatcher.Specified)
                                    {
                                        cri = MatchResult.SingleElementSequence(xi);
                                    }
                                    else
                                    {
                                        yield break;
                                    }
                                    foreach (IMatchResult emn in cri)
                                    {
                                        IEnumerable<IMatchResult> crj;
                                        xi = emn;
                                        if (c.Permissions.HasValue && this.PermissionsPropMatcher.Specified)
                                        {
                                            crj = this.PermissionsPropMatcher.Matcher.MultiMatchCompound(c.Permissions.Value, xi, ctxt);
                                        }
                                        else if (!c.Permissions.HasValue && !this.PermissionsPropMatcher.Specified)
                                        {
                                            crj = MatchResult.SingleElementSequence(xi);
                                        }
                                        else
                                        {
                                            yield break;
                                        }
                                        foreach (IMatchResult emm in crj)
                                        {
                                            IEnumerable<IMatchResult> crk;
                                            xi = emm;
                                            if (c.Uuid.HasValue && this.UuidPropMatcher.Specified)
                                            {
                                                crk = this.UuidPropMatcher.Matcher.MultiMatchCompound(c.Uuid.Value, xi, ctxt);
                                            }
                                            else if (!c.Uuid.HasValue && !this.UuidPropMatcher.Specified)
                                            {
                                                crk = MatchResult.SingleElementSequence(xi);
                                            }
                                            else
                                            {
                                                yield break;
                                            }
                                            foreach (IMatchResult eml in crk)
                                            {
                                                xi = eml;
                                                // From here on each collection's sequence matcher is
                                                // given the list, the start 0, the current result
                                                // and the context, and each alternative it yields
                                                // feeds the next collection in the same order that
                                                // Match uses.
                                                foreach (IMatchResult emk in this.SourcesPropMatcher.MultiMatch(0, c.Sources, xi, ctxt))
                                                {
                                                    xi = emk;
                                                    foreach (IMatchResult emj in this.TargetsPropMatcher.MultiMatch(0, c.Targets, xi, ctxt))
                                                    {
                                                        xi = emj;
                                                        foreach (IMatchResult emi in this.TransformationsPropMatcher.MultiMatch(0, c.Transformations, xi, ctxt))
                                                        {
                                                            xi = emi;
                                                            foreach (IMatchResult emh in this.MappingsPropMatcher.MultiMatch(0, c.Mappings, xi, ctxt))
                                                            {
                                                                xi = emh;
                                                                foreach (IMatchResult emg in this.MappletsPropMatcher.MultiMatch(0, c.Mapplets, xi, ctxt))
                                                                {
                                                                    xi = emg;
                                                                    foreach (IMatchResult emf in this.ShortcutsPropMatcher.MultiMatch(0, c.Shortcuts, xi, ctxt))
                                                                    {
                                                                        xi = emf;
                                                                        foreach (IMatchResult eme in this.SessionsPropMatcher.MultiMatch(0, c.Sessions, xi, ctxt))
                                                                        {
                                                                            xi = eme;
                                                                            foreach (IMatchResult emd in this.WorkletsPropMatcher.MultiMatch(0, c.Worklets, xi, ctxt))
                                                                            {
                                                                                xi = emd;
                                                                                foreach (IMatchResult emc in this.WorkflowsPropMatcher.MultiMatch(0, c.Workflows, xi, ctxt))
                                                                                {
                                                                                    xi = emc;
                                                                                    foreach (IMatchResult emb in this.ConfigsPropMatcher.MultiMatch(0, c.Configs, xi, ctxt))
                                                                                    {
                                                                                        xi = emb;
                                                                                        foreach (IMatchResult ema in this.SchedulersPropMatcher.MultiMatch(0, c.Schedulers, xi, ctxt))
                                                                                        {
                                                                                            xi = ema;
                                                                                            foreach (IMatchResult elz in this.TasksPropMatcher.MultiMatch(0, c.Tasks, xi, ctxt))
                                                                                            {
                                                                                                xi = elz;
                                                                                                foreach (IMatchResult ely in this.ExprMacrosPropMatcher.MultiMatch(0, c.ExprMacros, xi, ctxt))
                                                                                                {
                                                                                                    xi = ely;
                                                                                                    foreach (IMatchResult elx in this.SessionExtensionsPropMatcher.MultiMatch(0, c.SessionExtensions, xi, ctxt))
                                                                                                    {
                                                                                                        xi = elx;
                                                                                                        foreach (IMatchResult elw in this.SessionComponentsPropMatcher.MultiMatch(0, c.SessionComponents, xi, ctxt))
                                                                                                        {
                                                                                                            xi = elw;
                                                                                                            foreach (IMatchResult elv in this.InstancesPropMatcher.MultiMatch(0, c.Instances, xi, ctxt))
                                                                                                            {
                                                                                                                xi = elv;
                                                                                                                foreach (IMatchResult elu in this.ConnectionReferencesPropMatcher.MultiMatch(0, c.ConnectionReferences, xi, ctxt))
                                                                                                                {
                                                                                                                    xi = elu;
                                                                                                                    foreach (IMatchResult elt in this.AttributesPropMatcher.MultiMatch(0, c.Attributes, xi, ctxt))
                                                                                                                    {
                                                                                                                        xi = elt;
                                                                                                                        // The innermost loop is the last property; every
                                                                                                                        // result it produces has gone through all earlier
                                                                                                                        // levels. For example, two name alternatives and two
                                                                                                                        // Sources alternatives, with one alternative
                                                                                                                        // everywhere else, produce four yields.
                                                                                                                        foreach (IMatchResult dit in this.MetadataExtensionsPropMatcher.MultiMatch(0, c.MetadataExtensions, xi, ctxt))
                                                                                                                        {
                                                                                                                            xi = dit;
                                                                                                                            // Each complete combination is handed to the caller
                                                                                                                            // as soon as it is found, and the outer loops resume
                                                                                                                            // only when the caller asks for the next one.
                                                                                                                            yield return xi;
                                                                                                                        }
                                                                                                                    }
                                                                                                                }
                                                                                                            }
                                                                                                        }
                                                                                                    }
                                                                                                }
                                                                                            }
                                                                                        }
                                                                                    }
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            /// <summary>
            /// Writes the pattern as text into the given builder. The text is the folder type with
            /// the binder _, followed by a conjunction of property clauses. Each clause is opened
            /// with a parenthesis, labelled with a backquoted property path such as `_.Name`,
            /// filled by that property matcher's own GenerateMatchinePattern, and then closed. The
            /// properties appear in the same order as in Match. The builder is appended to and
            /// never cleared, so text already in it stays in front.
            /// </summary>
            public override void GenerateMatchinePattern(StringBuilder builder)
            {
                // This opening parenthesis and the one written with ": (" are closed by the two
                // parentheses written at the very end, which keeps nested patterns balanced inside
                // the caller's text.
                builder.Append("(");
                builder.Append("InfPcFolder _");
                builder.Append(": (");
                builder.Append("(");
                // Clauses are joined by & between their closing and opening parentheses. For just
                // two properties the output would have the form (InfPcFolder _: ((@`_.Name`
                // :N)&(@`_.Description` :D))), where N and D are the text each sub-matcher
                // appends.
                builder.Append("@`_.Name` :");
                this.NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Description` :");
                // An OptionMatcher is asked for its own text, so how an unspecified optional
                // property is printed is left to it.
                this.DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Shared` :");
                this.SharedPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Owner` :");
                this.OwnerPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Group` :");
                this.GroupPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Permissions` :");
                this.PermissionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Uuid` :");
                this.UuidPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Sources` :");
                // Sequence matchers write their own list pattern in the same slot format, so the
                // clause shape does not depend on the kind of property.
                this.SourcesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Targets` :");
                this.TargetsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Transformations` :");
                this.TransformationsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Mappings` :");
                this.MappingsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Mapplets` :");
                this.MappletsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Shortcuts` :");
                this.ShortcutsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Sessions` :");
                this.SessionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Worklets` :");
                this.WorkletsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Workflows` :");
                this.WorkflowsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Configs` :");
                this.ConfigsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Schedulers` :");
                this.SchedulersPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Tasks` :");
                this.TasksPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ExprMacros` :");
                this.ExprMacrosPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SessionExtensions` :");
                this.SessionExtensionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.SessionComponents` :");
                this.SessionComponentsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Instances` :");
                this.InstancesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ConnectionReferences` :");
                this.ConnectionReferencesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Attributes` :");
                this.AttributesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.MetadataExtensions` :");
                this.MetadataExtensionsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // These two parentheses close the property group and then the whole folder
                // pattern, matching the two opened at the start.
                builder.Append(")");
                builder.Append(")");
            }
        }

        public partial class InfPcGroupMatcher : BaseTypeMatcher
        {
            /// <summary>
            /// Matcher for a group's name; a plain IMatcher, unlike the optional description and
            /// expression matchers.
            /// </summary>
            IMatcher NamePropMatcher;
            /// <summary>
            /// Description is held as an OptionMatcher, so its Specified flag can express whether
            /// the pattern expects a description at all.
            /// </summary>
            OptionMatcher DescriptionPropMatcher;
            /// <summary>
            /// Order and Type are plain IMatcher members, so they carry no presence flag.
            /// </summary>
            IMatcher OrderPropMatcher;
            IMatcher TypePropMatcher;
            /// <summary>
            /// Expression is an OptionMatcher like Description, so it too has a Specified flag and
            /// an inner Matcher.
            /// </summary>
            OptionMatcher ExpressionPropMatcher;

            /// <summary>
            /// Stores the five group property matchers in the members declared above. Nothing is
            /// checked, so null arguments are kept as they are.
            /// </summary>
            public InfPcGroupMatcher(IMatcher NamePropMatcher, OptionMatcher DescriptionPropMatcher, IMatcher OrderPropMatcher, IMatcher TypePropMatcher, OptionMatcher ExpressionPropMatcher)
            {
                this.NamePropMatcher = NamePropMatcher;
                this.DescriptionPropMatcher = DescriptionPropMatcher;
                this.OrderPropMatcher = OrderPropMatcher;
                this.TypePropMatcher = TypePropMatcher;
                this.ExpressionPropMatcher = ExpressionPropMatcher;
            }
        }
    }
}

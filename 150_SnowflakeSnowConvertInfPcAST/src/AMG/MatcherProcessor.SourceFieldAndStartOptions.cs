/*
 * Matches InfPcSourceField and InfPcStartOptions nodes property by property against a set of
 * sub-matchers, and writes the pattern those sub-matchers describe as text. The multi-result
 * methods are lazy iterators built as nested loops, one loop per property in a fixed order. Each
 * alternative a property matcher yields becomes the starting result for the next property, so a
 * yielded result has passed every property. An optional property delegates when the node has a
 * value and its matcher is Specified, passes through when neither holds, and otherwise ends the
 * sequence. The pattern writers list the properties in the order the matching visits them.
 */
namespace Snowflake.SnowConvert.InfPc.AST.AMG
{
    public abstract partial class MatcherProcessor : Artinsoft.Common.Tools.Matching.BaseMatcherProcessor
    {
        public partial class InfPcSourceFieldMatcher
          : Artinsoft.Common.Tools.Matching.BaseTypeMatcher
        {

            /// <summary>
            /// MultiMatchCompound
            /// </summary>
            /// <param name="compound">The compound</param>
            /// <param name="currBs">The match results</param>
            /// <param name="ctxt">the match context</param>
            public override System.Collections.Generic.IEnumerable<Artinsoft.Common.Tools.Matching.IMatchResult> MultiMatchCompound( 
                Artinsoft.Common.AST.ICompound compound,
                Artinsoft.Common.Tools.Matching.IMatchResult currBs, 
                Artinsoft.Common.Tools.Matching.IMatchContext ctxt ) 
            {
                // crc is the one running result shared by every nested loop below. It starts as
                // the caller's currBs, and each loop overwrites it with its current alternative
                // before the next property is matched. The value finally yielded is therefore the
                // result built along one full path, from Name through FieldAttributes.
                Artinsoft.Common.Tools.Matching.IMatchResult crc = currBs;
                // Only an InfPcSourceField is examined. Any other compound skips this block, and
                // so does a null one, because a null reference fails the is test. In either case
                // the iterator ends without a yield and the caller gets an empty sequence; no
                // exception reports the wrong type.
                if ( ( ( object )compound ) is InfPcSourceField ) {
                    // c is read by every level below, both for the HasValue test and for the Value
                    // handed to that property's matcher.
                    InfPcSourceField c = ( ( InfPcSourceField )( ( object )compound ) );
                    // Name is matched first and is the only property handed over with no HasValue
                    // or Specified test; NamePropMatcher itself is called, not a Matcher inside
                    // it. Each alternative it yields seeds a complete pass over the remaining
                    // properties, and if it yields none, nothing else runs. Example: Name yields
                    // r1 and r2, and each later property contributes a single alternative; the
                    // results built from r1 then come out before anything built from r2.
                    foreach (
                        Artinsoft.Common.Tools.Matching.IMatchResult enr in
                        NamePropMatcher.MultiMatchCompound(
                            c.Name, crc, ctxt ) ) {
                        // ctx receives the BusinessName alternatives for the current Name
                        // alternative. It is assigned on both branches that reach the inner loop,
                        // because the remaining branch leaves the loop.
                        System.Collections.Generic.IEnumerable<Artinsoft.Common.Tools.Matching.IMatchResult> ctx;
                        // Resetting crc at the top of this and every later loop body keeps
                        // backtracking correct. When the deeper loops finish and this loop moves
                        // to its next Name alternative, crc still holds the deeper result of the
                        // previous path. Without the reset, the next BusinessName match would
                        // start from a result that belongs to a different path.
                        crc = enr;
                        // This presence rule applies to BusinessName and to every option-style
                        // property after it. A value on the node together with a Specified matcher
                        // sends the value to that matcher's Matcher, starting from crc. If neither
                        // is present, crc passes through unchanged. A value with an unspecified
                        // matcher, or a Specified matcher with no value, is a mismatch and is
                        // handled by the final else.
                        if ( c.BusinessName.HasValue && BusinessNamePropMatcher.Specified ) {
                            ctx =
                                BusinessNamePropMatcher.Matcher.MultiMatchCompound(
                                    c.BusinessName.Value, crc, ctxt );
                        } else if (
                            !( c.BusinessName.HasValue )
                            && !( BusinessNamePropMatcher.Specified ) ) {
                            // With no BusinessName on the node and no BusinessName constraint on
                            // the matcher, the property narrows nothing, so the current result
                            // continues as a single-element sequence built from crc.
                            ctx = Artinsoft.Common.Tools.Matching.MatchResult.SingleElementSequence( crc );
                        } else {
                            // This break leaves the Name loop, and since nothing follows that loop
                            // the iterator then ends, the same outcome as the yield break used at
                            // deeper levels. Yields happen only at the innermost level, and this
                            // test depends only on c and the matcher, never on crc. So the first
                            // time it fails, nothing has been returned yet, and a mismatch on any
                            // single property always produces an empty sequence.
                            break;
                        }
                        // Alternatives are explored depth first: all results descending from the
                        // first BusinessName alternative are produced before the second one is
                        // touched.
                        foreach (
                            Artinsoft.Common.Tools.Matching.IMatchResult enq in
                            ctx ) {
                            // def and din are declared here but filled at the Description and
                            // DataType levels. Every sequence variable in this chain is assigned
                            // right before its foreach on each path that gets there, because the
                            // third branch of each test exits. That is what lets the compiler
                            // accept the later reads.
                            System.Collections.Generic.IEnumerable<Artinsoft.Common.Tools.Matching.IMatchResult> def, din;
                            // From here, crc carries Name and BusinessName, and Description is
                            // matched on top of it.
                            crc = enq;
                            // Description is the third property. Only the unwrapped Value is
                            // handed to the matcher; HasValue alone decides which of the three
                            // branches is taken.
                            if ( c.Description.HasValue
                                && DescriptionPropMatcher.Specified ) {
                                // The Matcher may yield zero, one or many alternatives. Zero
                                // simply leaves the loop below empty, and control returns to the
                                // next BusinessName alternative instead of ending the whole
                                // search.
                                def =
                                    DescriptionPropMatcher.Matcher.MultiMatchCompound(
                                        c.Description.Value, crc, ctxt );
                            } else if (
                                !( c.Description.HasValue )
                                && !( DescriptionPropMatcher.Specified ) ) {
                                def =
                                    Artinsoft.Common.Tools.Matching.MatchResult.SingleElementSequence( crc );
                            } else {
                                // yield break ends the enumeration at once from any depth, not
                                // just the enclosing loop. Example: Description is present on the
                                // node but DescriptionPropMatcher is not Specified. The first
                                // arrival here ends the iterator, and because every other arrival
                                // would take the same branch, stopping early loses no result.
                                yield break;
                            }
                            // Each Description alternative goes on to DataType. Because the method
                            // is an iterator, none of these matcher calls run until the caller
                            // enumerates, and a caller that stops after the first result never
                            // pays for the alternatives it skipped.
                            foreach (
                                Artinsoft.Common.Tools.Matching.IMatchResult
                                    enp in def ) {
                                // dit receives the KeyType alternatives and elt the Precision
                                // alternatives; both are assigned in loops further in, not at this
                                // level.
                                System.Collections.Generic.IEnumerable<Artinsoft.Common.Tools.Matching.IMatchResult> dit, elt;
                                // crc now includes Name, BusinessName and Description.
                                crc = enp;
                                // DataType is the fourth property. Example: the node has a
                                // DataType and DataTypePropMatcher is Specified, so its Matcher
                                // supplies the alternatives. Had the matcher not been Specified,
                                // the else branch would end the sequence even though every earlier
                                // property had matched.
                                if ( c.DataType.HasValue
                                    && DataTypePropMatcher.Specified ) {
                                    din = DataTypePropMatcher.Matcher
                                        .MultiMatchCompound(
                                            c.DataType.Value, crc, ctxt );
                                } else if (
                                    !( c.DataType.HasValue )
                                    && !( DataTypePropMatcher.Specified ) ) {
                                    din =
                                        Artinsoft.Common.Tools.Matching.MatchResult.SingleElementSequence( crc );
                                } else {
                                    yield break;
                                }
                                // Every DataType alternative starts a fresh KeyType attempt, with
                                // crc reset to it.
                                foreach (
                                    Artinsoft.Common.Tools.Matching.IMatchResult
                                        eno in din ) {
                                    // elu and elv are filled at the Scale and Nullable levels
                                    // further in.
                                    System.Collections.Generic.IEnumerable<Artinsoft.Common.Tools.Matching.IMatchResult> elu, elv;
                                    crc = eno;
                                    // KeyType is the fifth property. Whenever KeyTypePropMatcher
                                    // is Specified, a field without a KeyType gives no results at
                                    // all, because that combination falls to the else branch.
                                    if ( c.KeyType.HasValue
                                        && KeyTypePropMatcher.Specified ) {
                                        dit =
                                            KeyTypePropMatcher.Matcher
                                                .MultiMatchCompound(
                                                    c.KeyType.Value, crc, ctxt );
                                    } else if ( !( c.KeyType.HasValue )
                                        && !( KeyTypePropMatcher
                                            .Specified ) ) {
                                        dit =
                                            Artinsoft.Common.Tools.Matching.MatchResult.SingleElementSequence( crc );
                                    } else {
                                        yield break;
                                    }
                                    // Loops over the KeyType alternatives. A KeyType matcher that
                                    // yields nothing ends only this branch of the search, and
                                    // control returns to the next DataType alternative.
                                    foreach (
                                        Artinsoft.Common.Tools.Matching
                                            .IMatchResult enn in dit ) {
                                        // elw and elx are filled at the Usage and UsageFlags
                                        // levels.
                                        System.Collections.Generic.IEnumerable<
                                            Artinsoft.Common.Tools.Matching.
                                                IMatchResult> elw,
                                            elx;
                                        crc = enn;
                                        // Precision, the sixth property, and Scale, the seventh,
                                        // are each matched alone against their own matcher; no
                                        // relation between the two values is checked here.
                                        if ( c.Precision.HasValue
                                            && PrecisionPropMatcher.Specified ) {
                                            elt =
                                                PrecisionPropMatcher.Matcher
                                                    .MultiMatchCompound(
                                                        c.Precision.Value,
                                                        crc,
                                                        ctxt );
                                        } else if (
                                            !( c.Precision.HasValue )
                                            && !( PrecisionPropMatcher
                                                .Specified ) ) {
                                            elt =
                                                Artinsoft.Common.Tools.Matching.MatchResult.SingleElementSequence( crc );
                                        } else {
                                            yield break;
                                        }
                                        // The result count grows as the product of the branching,
                                        // since every Precision alternative re-runs every later
                                        // level. Example: 2 Precision alternatives, each followed
                                        // by 3 Scale alternatives, with single alternatives
                                        // elsewhere, give 6 results. They come out in the order
                                        // (p1,s1), (p1,s2), (p1,s3), (p2,s1), (p2,s2), (p2,s3).
                                        foreach (
                                            Artinsoft.Common.Tools.Matching
                                                .IMatchResult enm in elt ) {
                                            // ely and elz are filled at the Level and FieldType
                                            // levels.
                                            System.Collections.Generic.IEnumerable<
                                                Artinsoft.Common.Tools.Matching
                                                    .IMatchResult> ely,
                                                    elz;
                                            crc = enm;
                                            // Scale is the seventh property, matched from a crc
                                            // that already holds the first six.
                                            if (
                                                c.Scale.HasValue
                                                && ScalePropMatcher.Specified ) {
                                                elu =
                                                    ScalePropMatcher.Matcher
                                                        .MultiMatchCompound(
                                                            c.Scale.Value,
                                                            crc,
                                                            ctxt );
                                            } else if (
                                                !( c.Scale
                                                    .HasValue )
                                                && !( ScalePropMatcher
                                                    .Specified ) ) {
                                                elu =
                                                    Artinsoft.Common.Tools.Matching.MatchResult.SingleElementSequence( crc );
                                            } else {
                                                yield break;
                                            }
                                            foreach (
                                                Artinsoft.Common.Tools.Matching
                                                    .IMatchResult enl in
                                                    elu ) {
                                                // ema and emb are filled at the PictureText and
                                                // Occurs levels.
                                                System.Collections.Generic.IEnumerable<
                                                    Artinsoft.Common.Tools.
                                                        Matching.
                                                            IMatchResult> ema,
                                                    emb;
                                                crc = enl;
                                                // Nullable is the eighth property. Its HasValue only
                                                // says whether the node carries a Nullable value at
                                                // all; what that value is matters only to
                                                // NullablePropMatcher's Matcher.
                                                if (
                                                    c.Nullable.HasValue
                                                    && NullablePropMatcher
                                                        .Specified ) {
                                                    elv =
                                                        NullablePropMatcher
                                                            .Matcher
                                                            .MultiMatchCompound(
                                                                c.Nullable.Value,
                                                                crc,
                                                                ctxt );
                                                } else if (
                                                    !( c.Nullable
                                                        .HasValue )
                                                    && !( NullablePropMatcher
                                                        .Specified ) ) {
                                                    elv =
                                                        Artinsoft.Common.Tools.Matching.MatchResult.SingleElementSequence( crc );
                                                } else {
                                                    yield break;
                                                }
                                                foreach (
                                                    Artinsoft.Common.Tools.Matching
                                                        .IMatchResult enk in
                                                        elv ) {
                                                    // emc and emd are filled at the Redefines and
                                                    // ReferencedTable levels.
                                                    System.Collections.Generic.IEnumerable<
                                                        Artinsoft.Common.Tools.
                                                            Matching.
                                                                IMatchResult>
                                                        emc,
                                                        emd;
                                                    crc = enk;
                                                    // Usage is the ninth property and UsageFlags the
                                                    // tenth; they are matched separately, each against
                                                    // its own matcher.
                                                    if (
                                                        c.Usage.HasValue
                                                        && UsagePropMatcher
                                                            .Specified ) {
                                                        elw =
                                                            UsagePropMatcher
                                                                .Matcher
                                                                .MultiMatchCompound(
                                                                    c.Usage
                                                                        .Value,
                                                                    crc,
                                                                    ctxt );
                                                    } else if (
                                                        !( c.Usage
                                                            .HasValue )
                                                        && !( UsagePropMatcher
                                                            .Specified ) ) {
                                                        elw =
                                                            Artinsoft.Common.Tools.Matching.MatchResult.SingleElementSequence( crc );
                                                    } else {
                                                        yield break;
                                                    }
                                                    // Each Usage alternative continues into UsageFlags.
                                                    // An empty UsageFlags sequence for one alternative
                                                    // just moves on to the next Usage alternative.
                                                    foreach (
                                                        Artinsoft
                                                            .Common.Tools
                                                                .Matching.
                                                                    IMatchResult
                                                            enj in elw ) {
                                                        // eme and emf are filled at the ReferencedField and
                                                        // ReferencedDbd levels.
                                                        System.Collections.Generic.IEnumerable<
                                                            Artinsoft.Common.
                                                                Tools.
                                                                    Matching.
                                                                        IMatchResult>
                                                            eme,
                                                            emf;
                                                        crc = enj;
                                                        if (
                                                            c.UsageFlags
                                                                .HasValue
                                                            && UsageFlagsPropMatcher
                                                                .Specified ) {
                                                            elx =
                                                                UsageFlagsPropMatcher
                                                                    .Matcher
                                                                    .MultiMatchCompound(
                                                                        c.UsageFlags
                                                                            .Value,
                                                                        crc,
                                                                        ctxt );
                                                        } else if (
                                                            !( c.UsageFlags
                                                                .HasValue )
                                                            && !( UsageFlagsPropMatcher
                                                                .Specified ) ) {
                                                            elx =
                                                                Artinsoft.Common.Tools.Matching.MatchResult.SingleElementSequence( crc );
                                                        } else {
                                                            yield break;
                                                        }
                                                        foreach (
                                                            Artinsoft
                                                                .Common.Tools
                                                                    .Matching.
                                                                        IMatchResult
                                                                eni in elx ) {
                                                            // emg and emh are filled at the Offset and Length
                                                            // levels.
                                                            System.Collections.Generic.IEnumerable<
                                                                    Artinsoft.
                                                                        Common
                                                                            .Tools
                                                                                .Matching
                                                                                    .
                                                                                        IMatchResult>
                                                                emg, emh;
                                                                // crc is reset to the UsageFlags alternative. The
                                                                // indentation steps back after this line, yet every
                                                                // later foreach remains nested inside this loop.
                                                                crc =       eni;
                                            // Level is the eleventh property. Like every
                                            // option-style check, it is evaluated again for each
                                            // UsageFlags alternative, though its outcome depends
                                            // only on c and LevelPropMatcher.
                                            if (
                                                c.Level
                                                    .HasValue
                                                && LevelPropMatcher
                                                    .Specified ) {
                                                ely =
                                                    LevelPropMatcher
                                                        .Matcher
                                                        .MultiMatchCompound(
                                                            c.Level.Value,
                                                            crc,
                                                            ctxt );
                                            } else if (
                                                !( c.Level.HasValue )
                                                && !( LevelPropMatcher
                                                    .Specified ) ) {
                                                ely =
                                                    Artinsoft.Common.Tools.Matching.MatchResult.SingleElementSequence( crc );
                                            } else {
                                                yield break;
                                            }
                                            foreach (
                                                Artinsoft.Common.Tools.Matching.IMatchResult
                                                    enh in ely ) {
                                                // emi and emj are filled at the PhysicalOffset and
                                                // PhysicalLength levels.
                                                System.Collections.Generic.IEnumerable<
                                                    Artinsoft.Common.Tools.Matching.IMatchResult>
                                                    emi, emj;
                                                crc = enh;
                                                // FieldType is the twelfth property. Example:
                                                // neither the node nor FieldTypePropMatcher has a
                                                // FieldType, so elz is a single-element sequence
                                                // built from the Level result, and this level adds
                                                // nothing.
                                                if (
                                                    c.FieldType
                                                        .HasValue
                                                    && FieldTypePropMatcher
                                                        .Specified ) {
                                                    elz =
                                                        FieldTypePropMatcher
                                                            .Matcher.MultiMatchCompound(
                                                                c.FieldType.Value,
                                                                crc,
                                                                ctxt );
                                                } else if (
                                                    !( c.FieldType
                                                        .HasValue )
                                                    && !( FieldTypePropMatcher
                                                        .Specified ) ) {
                                                    elz =
                                                        Artinsoft.Common.Tools.Matching.MatchResult.SingleElementSequence( crc );
                                                } else {
                                                    yield break;
                                                }
                                                foreach (
                                                    Artinsoft.Common.Tools.Matching.IMatchResult
                                                        eng in elz ) {
                                                    // emk and eml are filled at the FieldNumber and
                                                    // FieldProperty levels.
                                                    System.Collections.Generic.IEnumerable<
                                                        Artinsoft.Common.Tools.Matching.IMatchResult>
                                                        emk, eml;
                                                    crc = eng;
                                                    // PictureText is the thirteenth property. Its
                                                    // Matcher starts from crc, so whatever it yields
                                                    // already builds on the twelve earlier properties.
                                                    if (
                                                        c.PictureText
                                                            .HasValue
                                                        && PictureTextPropMatcher
                                                            .Specified ) {
                                                        ema =
                                                            PictureTextPropMatcher
                                                                .Matcher
                                                                .MultiMatchCompound(
                                                                    c.PictureText
                                                                        .Value,
                                                                    crc,
                                                                    ctxt );
                                                    } else if (
                                                        !( c.PictureText
                                                            .HasValue)
                                                        && !( PictureTextPropMatcher
                                                            .Specified ) ) {
                                                        ema =
                                                            Artinsoft.Common.Tools.Matching.MatchResult.SingleElementSequence( crc );
                                                    } else {
                                                        yield break;
                                                    }
                                                    foreach (
                                                        Artinsoft.Common.Tools.Matching.IMatchResult
                                                            enf in ema ) {
                                                        // emm and emn are filled at the Hidden and Group
                                                        // levels.
                                                        System.Collections.Generic.IEnumerable<
                                                            Artinsoft.Common.Tools.Matching.IMatchResult>
                                                            emm, emn;
                                                        crc = enf;
                                                        // Occurs is the fourteenth property. Example: the
                                                        // node has no Occurs but OccursPropMatcher is
                                                        // Specified, so the else branch is taken and the
                                                        // field yields nothing, whatever matched before.
                                                        if (
                                                            c.Occurs
                                                                .HasValue
                                                            && OccursPropMatcher
                                                                .Specified ) {
                                                            emb =
                                                                OccursPropMatcher
                                                                    .Matcher
                                                                    .MultiMatchCompound(
                                                                        c.Occurs.Value,
                                                                        crc,
                                                                        ctxt );
                                                        } else if (
                                                            !( c.Occurs
                                                                .HasValue )
                                                            && !( OccursPropMatcher
                                                                .Specified ) ) {
                                                            emb =
                                                                Artinsoft.Common.Tools.Matching.MatchResult.SingleElementSequence( crc );
                                                        } else {
                                                            yield break;
                                                        }
                                                        foreach (
                                                            Artinsoft.Common.Tools.Matching.IMatchResult
                                                                ene in emb ) {
                                                            // emo is filled at the ShiftState level, which is
                                                            // the last option-style property.
                                                            System.Collections.Generic.IEnumerable<
                                                                Artinsoft.Common.Tools.Matching.IMatchResult>
                                                                emo;
                                                            crc = ene;
                                                            // Redefines is the fifteenth property, checked
                                                            // before the three Referenced properties.
                                                            if (
                                                                c.Redefines
                                                                    .HasValue
                                                                && RedefinesPropMatcher
                                                                    .Specified ) {
                                                                emc =
                                                                    RedefinesPropMatcher
                                                                        .Matcher
                                                                        .MultiMatchCompound(
                                                                            c.Redefines
                                                                                .Value,
                                                                            crc,
                                                                            ctxt );
                                                            } else if (
                                                                !( c.Redefines
                                                                    .HasValue )
                                                                && !( RedefinesPropMatcher
                                                                    .Specified ) ) {
                                                                emc =
                                                                    Artinsoft.Common.Tools.Matching.MatchResult.SingleElementSequence( crc );
                                                            } else {
                                                                yield break;
                                                            }
                                                            foreach (
                                                                Artinsoft.Common.Tools.Matching.IMatchResult
                                                                    end in emc ) {
                                                                crc = 
                                                                    end;
                                                                // ReferencedTable, ReferencedField and ReferencedDbd
                                                                // follow as the sixteenth to eighteenth properties,
                                                                // each matched independently against its own
                                                                // matcher.
                                                                if (
                                                                    c.ReferencedTable
                                                                        .HasValue
                                                                    && ReferencedTablePropMatcher
                                                                        .Specified ) {
                                                                    emd =
                                                                        ReferencedTablePropMatcher
                                                                            .Matcher
                                                                            .MultiMatchCompound(
                                                                                c
                                                                                    .ReferencedTable
                                                                                        .Value,
                                                                                crc,
                                                                                ctxt );
                                                                } else if (
                                                                    !( c
                                                                        .ReferencedTable
                                                                            .HasValue )
                                                                    && !( ReferencedTablePropMatcher
                                                                        .Specified ) ) {
                                                                    emd =
                                                                        Artinsoft.Common.Tools.Matching.MatchResult.SingleElementSequence( crc );
                                                                } else {
                                                                    yield break;
                                                                }
                                                                foreach (
                                                                    Artinsoft.Common.Tools.Matching.IMatchResult
                                                                        enc in emd ) {
                                                                    crc = 
                                                                        enc;
                                                                    // For ReferencedField, crc already includes the
                                                                    // ReferencedTable alternative chosen by the
                                                                    // enclosing loop.
                                                                    if (
                                                                        c.ReferencedField
                                                                            .HasValue
                                                                        && ReferencedFieldPropMatcher
                                                                            .Specified ) {
                                                                        eme =
                                                                            ReferencedFieldPropMatcher
                                                                                .Matcher
                                                                                .MultiMatchCompound(
                                                                                    c
                                                                                        .ReferencedField
                                                                                            .Value,
                                                                                    crc,
                                                                                    ctxt );
                                                                    } else if (
                                                                        !( c
                                                                            .ReferencedField
                                                                                .HasValue )
                                                                        && !( ReferencedFieldPropMatcher
                                                                            .Specified ) ) {
                                                                        eme =
                                                                            Artinsoft.Common.Tools.Matching.MatchResult.SingleElementSequence( crc );
                                                                    } else {
                                                                        yield break;
                                                                    }
                                                                    foreach (
                                                                        Artinsoft.Common.Tools.Matching.IMatchResult
                                                                            enb in eme ) {
                                                                        crc = enb;
                                                                        // ReferencedDbd is the eighteenth property and the
                                                                        // last of the Referenced group.
                                                                        if (
                                                                            c.ReferencedDbd
                                                                                .HasValue
                                                                            && ReferencedDbdPropMatcher
                                                                                .Specified ) {
                                                                            emf =
                                                                                ReferencedDbdPropMatcher
                                                                                    .Matcher
                                                                                    .MultiMatchCompound(
                                                                                        c
                                                                                            .ReferencedDbd
                                                                                                .Value,
                                                                                        crc,
                                                                                        ctxt );
                                                                        } else if (
                                                                            !( c
                                                                                .ReferencedDbd
                                                                                    .HasValue )
                                                                            && !( ReferencedDbdPropMatcher
                                                                                .Specified ) ) {
                                                                            emf =
                                                                                Artinsoft.Common.Tools.Matching.MatchResult.SingleElementSequence( crc );
                                                                        } else {
                                                                            yield break;
                                                                        }
                                                                        foreach (
                                                                            Artinsoft.Common.Tools.Matching.IMatchResult
                                                                                ena in emf ) {
                                                                            crc = 
                                                                                ena;
                                                                            // Offset is the nineteenth property and Length the
                                                                            // twentieth; they are matched one after the other,
                                                                            // each from the result the previous level produced.
                                                                            if (
                                                                                c.Offset
                                                                                    .HasValue
                                                                                && OffsetPropMatcher
                                                                                    .Specified ) {
                                                                                emg =
                                                                                    OffsetPropMatcher
                                                                                        .Matcher
                                                                                        .MultiMatchCompound(
                                                                                            c
                                                                                                .Offset
                                                                                                    .Value,
                                                                                            crc,
                                                                                            ctxt );
                                                                            } else if (
                                                                                !( c
                                                                                    .Offset
                                                                                        .HasValue )
                                                                                && !( OffsetPropMatcher
                                                                                    .Specified ) ) {
                                                                                emg =
                                                                                    Artinsoft.Common.Tools.Matching.MatchResult.SingleElementSequence( crc );
                                                                            } else {
                                                                                yield break;
                                                                            }
                                                                            foreach (
                                                                                Artinsoft.Common.Tools.Matching.IMatchResult
                                                                                    emz in emg ) {
                                                                                crc = 
                                                                                    emz;
                                                                                if (
                                                                                    c.Length
                                                                                        .HasValue
                                                                                    && LengthPropMatcher
                                                                                        .Specified ) {
                                                                                    emh =
                                                                                        LengthPropMatcher
                                                                                            .Matcher
                                                                                            .MultiMatchCompound(
                                                                                                c
                                                                                                    .Length
                                                                                                        .Value,
                                                                                                crc,
                                                                                                ctxt );
                                                                                } else if (
                                                                                    !( c
                                                                                        .Length
                                                                                            .HasValue )
                                                                                    && !( LengthPropMatcher
                                                                                        .Specified ) ) {
                                                                                    emh =
                                                                                        Artinsoft.Common.Tools.Matching.MatchResult.SingleElementSequence( crc );
                                                                                } else {
                                                                                    yield break;
                                                                                }
                                                                                // Example: Offset yields o1 and o2, and Length
                                                                                // yields l1 for o1 and nothing for o2. Only the o1,
                                                                                // l1 path reaches PhysicalOffset, and o2 is dropped
                                                                                // without stopping the search.
                                                                                foreach (
                                                                                    Artinsoft.Common.Tools.Matching.IMatchResult
                                                                                        emy in emh ) {
                                                                                    crc = 
                                                                                        emy;
                                                                                    // PhysicalOffset is the twenty-first property and
                                                                                    // PhysicalLength the twenty-second. They are matched
                                                                                    // independently of Offset and Length; nothing here
                                                                                    // compares them.
                                                                                    if (
                                                                                        c.PhysicalOffset
                                                                                            .HasValue
                                                                                        && PhysicalOffsetPropMatcher
                                                                                            .Specified ) {
                                                                                        emi =
                                                                                            PhysicalOffsetPropMatcher
                                                                                                .Matcher
                                                                                                .MultiMatchCompound(
                                                                                                    c
                                                                                                        .PhysicalOffset
                                                                                                            .Value,
                                                                                                    crc,
                                                                                                    ctxt );
                                                                                    } else if (
                                                                                        !( c
                                                                                            .PhysicalOffset
                                                                                                .HasValue )
                                                                                        && !( PhysicalOffsetPropMatcher
                                                                                            .Specified ) ) {
                                                                                        emi =
                                                                                            Artinsoft.Common.Tools.Matching.MatchResult.SingleElementSequence( crc );
                                                                                    } else {
                                                                                        yield break;
                                                                                    }
                                                                                    foreach (
                                                                                        Artinsoft.Common.Tools.Matching.IMatchResult
                                                                                            emx in emi ) {
                                                                                        crc = 
                                                                                            emx;
                                                                                        // PhysicalLength is tried once for every
                                                                                        // PhysicalOffset alternative that reached this
                                                                                        // level.
                                                                                        if (
                                                                                            c.PhysicalLength
                                                                                                .HasValue
                                                                                            && PhysicalLengthPropMatcher
                                                                                                .Specified ) {
                                                                                            emj =
                                                                                                PhysicalLengthPropMatcher
                                                                                                    .Matcher
                                                                                                    .MultiMatchCompound(
                                                                                                        c
                                                                                                            .PhysicalLength
                                                                                                                .Value,
                                                                                                        crc,
                                                                                                        ctxt );
                                                                                        } else if (
                                                                                            !( c
                                                                                                .PhysicalLength
                                                                                                    .HasValue )
                                                                                            && !( PhysicalLengthPropMatcher
                                                                                                .Specified ) ) {
                                                                                            emj =
                                                                                                Artinsoft.Common.Tools.Matching.MatchResult.SingleElementSequence( crc );
                                                                                        } else {
                                                                                            yield break;
                                                                                        }
                                                                                        foreach (
                                                                                            Artinsoft.Common.Tools.Matching.IMatchResult
                                                                                                emw in emj ) {
                                                                                            crc = 
                                                                                                emw;
                                                                                            // FieldNumber is the twenty-third property.
                                                                                            if (
                                                                                                c.FieldNumber
                                                                                                    .HasValue
                                                                                                && FieldNumberPropMatcher
                                                                                                    .Specified ) {
                                                                                                emk =
                                                                                                    FieldNumberPropMatcher
                                                                                                        .Matcher
                                                                                                        .MultiMatchCompound(
                                                                                                            c
                                                                                                                .FieldNumber
                                                                                                                    .Value,
                                                                                                            crc,
                                                                                                            ctxt );
                                                                                            } else if (
                                                                                                !( c
                                                                                                    .FieldNumber
                                                                                                        .HasValue )
                                                                                                && !( FieldNumberPropMatcher
                                                                                                    .Specified ) ) {
                                                                                                emk =
                                                                                                    Artinsoft.Common.Tools.Matching.MatchResult.SingleElementSequence( crc );
                                                                                            } else {
                                                                                                yield break;
                                                                                            }
                                                                                            // Each FieldNumber alternative leads into
                                                                                            // FieldProperty. A path is abandoned quietly when a
                                                                                            // later matcher yields nothing, while an option
                                                                                            // mismatch ends the whole sequence.
                                                                                            foreach (
                                                                                                Artinsoft.Common.Tools.Matching.IMatchResult
                                                                                                    emv in emk ) {
                                                                                                crc = 
                                                                                                    emv;
                                                                                                // FieldProperty is the twenty-fourth property.
                                                                                                if (
                                                                                                    c.FieldProperty
                                                                                                        .HasValue
                                                                                                    && FieldPropertyPropMatcher
                                                                                                        .Specified ) {
                                                                                                    eml =
                                                                                                        FieldPropertyPropMatcher
                                                                                                            .Matcher
                                                                                                            .MultiMatchCompound(
                                                                                                                c
                                                                                                                    .FieldProperty
                                                                                                                        .Value,
                                                                                                                crc,
                                                                                                                ctxt );
                                                                                                } else if (
                                                                                                    !( c
                                                                                                        .FieldProperty
                                                                                                            .HasValue )
                                                                                                    && !( FieldPropertyPropMatcher
                                                                                                        .Specified ) ) {
                                                                                                    eml =
                                                                                                        Artinsoft.Common.Tools.Matching.MatchResult.SingleElementSequence( crc );
                                                                                                } else {
                                                                                                    yield break;
                                                                                                }
                                                                                                foreach (
                                                                                                    Artinsoft.Common.Tools.Matching.IMatchResult
                                                                                                        emu in eml ) {
                                                                                                    crc = 
                                                                                                        emu;
                                                                                                    // Hidden is the twenty-fifth property. Like the
                                                                                                    // others, its check runs with the HasValue test
                                                                                                    // first, so Value is read only when a value exists.
                                                                                                    if (
                                                                                                        c.Hidden
                                                                                                            .HasValue
                                                                                                        && HiddenPropMatcher
                                                                                                            .Specified ) {
                                                                                                        emm =
                                                                                                            HiddenPropMatcher
                                                                                                                .Matcher
                                                                                                                .MultiMatchCompound(
                                                                                                                    c
                                                                                                                        .Hidden
                                                                                                                            .Value,
                                                                                                                    crc,
                                                                                                                    ctxt );
                                                                                                    } else if (
                                                                                                        !( c
                                                                                                            .Hidden
                                                                                                                .HasValue )
                                                                                                        && !( HiddenPropMatcher
                                                                                                            .Specified ) ) {
                                                                                                        emm =
                                                                                                            Artinsoft.Common.Tools.Matching.MatchResult.SingleElementSequence( crc );
                                                                                                    } else {
                                                                                                        yield break;
                                                                                                    }
                                                                                                    foreach (
                                                                                                        Artinsoft.Common.Tools.Matching.IMatchResult
                                                                                                            emt in emm ) {
                                                                                                        crc = 
                                                                                                            emt;
                                                                                                        // Group is the twenty-sixth property.
                                                                                                        if (
                                                                                                            c.Group
                                                                                                                .HasValue
                                                                                                            && GroupPropMatcher
                                                                                                                .Specified ) {
                                                                                                            emn =
                                                                                                                GroupPropMatcher
                                                                                                                    .Matcher
                                                                                                                    .MultiMatchCompound(
                                                                                                                        c
                                                                                                                            .Group
                                                                                                                                .Value,
                                                                                                                        crc,
                                                                                                                        ctxt );
                                                                                                        } else if (
                                                                                                            !( c
                                                                                                                .Group
                                                                                                                    .HasValue )
                                                                                                            && !( GroupPropMatcher
                                                                                                                .Specified ) ) {
                                                                                                            emn =
                                                                                                                Artinsoft.Common.Tools.Matching.MatchResult.SingleElementSequence( crc );
                                                                                                        } else {
                                                                                                            yield break;
                                                                                                        }
                                                                                                        foreach (
                                                                                                            Artinsoft.Common.Tools.Matching.IMatchResult
                                                                                                                ems in emn ) {
                                                                                                            crc = 
                                                                                                                ems;
                                                                                                            // ShiftState is the twenty-seventh and last
                                                                                                            // option-style property; after it, only the two
                                                                                                            // collection properties remain.
                                                                                                            if (
                                                                                                                c.ShiftState
                                                                                                                    .HasValue
                                                                                                                && ShiftStatePropMatcher
                                                                                                                    .Specified ) {
                                                                                                                emo =
                                                                                                                    ShiftStatePropMatcher
                                                                                                                        .Matcher
                                                                                                                        .MultiMatchCompound(
                                                                                                                            c
                                                                                                                                .ShiftState
                                                                                                                                    .Value,
                                                                                                                            crc,
                                                                                                                            ctxt );
                                                                                            } else if (
                                                                                                !( c
                                                                                                    .ShiftState
                                                                                                        .HasValue )
                                                                                                && !( ShiftStatePropMatcher
                                                                                                    .Specified ) ) {
                                                                                                emo =
                                                                                                    Artinsoft.Common.Tools.Matching.MatchResult.SingleElementSequence( crc );
                                                                                            } else {
                                                                                                yield break;
                                                                                            }
                                                                                            // Each ShiftState alternative goes on to the two
                                                                                            // collection properties.
                                                                                            foreach (
                                                                                                Artinsoft.Common.Tools.Matching.IMatchResult
                                                                                                    emr in emo ) {
                                                                                                crc = 
                                                                                                    emr;
                                                                                                // SourceFields is matched with MultiMatch on the
                                                                                                // whole c.SourceFields collection, with 0 as the
                                                                                                // leading argument, instead of through the presence
                                                                                                // rule. There is no HasValue or Specified test, so
                                                                                                // whatever SourceFieldsPropMatcher yields is all
                                                                                                // that decides this step.
                                                                                                foreach (
                                                                                                    Artinsoft.Common.Tools.Matching.IMatchResult
                                                                                                        emq in
                                                                                                        SourceFieldsPropMatcher
                                                                                                            .MultiMatch(
                                                                                                                0,
                                                                                                                c.SourceFields,
                                                                                                                crc,
                                                                                                                ctxt ) ) {
                                                                                                    crc = 
                                                                                                        emq;
                                                                                                    // FieldAttributes, the last property, is matched the
                                                                                                    // same way on c.FieldAttributes, starting from the
                                                                                                    // SourceFields alternative.
                                                                                                    foreach (
                                                                                                        Artinsoft.Common.Tools.Matching.IMatchResult
                                                                                                            emp in
                                                                                                            FieldAttributesPropMatcher
                                                                                                                .MultiMatch(
                                                                                                                    0,
                                                                                                                    c.FieldAttributes,
                                                                                                                    crc,
                                                                                                                    ctxt ) ) {
                                                                                                        crc = 
                                                                                                            emp;
                                                                                                        // A result is produced only here, after all 29
                                                                                                        // properties have accepted the path. crc at this
                                                                                                        // point is the FieldAttributes alternative, the
                                                                                                        // result built along this path from currBs onward.
                                                                                                        yield return
                                                                                                            crc;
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
                                                                                    }
                }
            }



            /// <summary>
            /// GenerateMatchinePattern
            /// </summary>
            /// <param name="builder">The builder</param>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // Writes a pattern of the form (InfPcSourceField _: ((@`_.Name`
                // :N)&(@`_.BusinessName` :B)&...&(@`_.FieldAttributes` :F))), where N, B and F are
                // whatever each property matcher appends. Every property matcher writes into the
                // same builder, so its text lands between its label and the closing parenthesis of
                // its clause.
                builder.Append("(");
                // The node is written as its type name followed by _, and every clause below names
                // its property as a path from that same _.
                builder.Append("InfPcSourceField _");
                // Opens the group that holds all clauses; the second-to-last Append closes it.
                builder.Append(": (");
                // Each clause is wrapped in its own parentheses, so the text a property matcher
                // appends stays grouped before the next &.
                builder.Append("(");
                builder.Append("@`_.Name` :");
                NamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // & sits only between clauses, so one fewer & is written than there are clauses:
                // 28 for the 29 properties.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.BusinessName` :");
                BusinessNamePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Description` :");
                DescriptionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.DataType` :");
                DataTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.KeyType` :");
                KeyTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Precision` :");
                PrecisionPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Scale` :");
                ScalePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Nullable` :");
                NullablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Usage` :");
                UsagePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.UsageFlags` :");
                UsageFlagsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                // Clause order matches the order in which MultiMatchCompound visits the
                // properties. Keeping the two in step means the written pattern lists properties
                // in the sequence they are tested.
                builder.Append("@`_.Level` :");
                LevelPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FieldType` :");
                FieldTypePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PictureText` :");
                PictureTextPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Occurs` :");
                OccursPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Redefines` :");
                RedefinesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ReferencedTable` :");
                ReferencedTablePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ReferencedField` :");
                ReferencedFieldPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ReferencedDbd` :");
                ReferencedDbdPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Offset` :");
                OffsetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Length` :");
                LengthPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PhysicalOffset` :");
                PhysicalOffsetPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.PhysicalLength` :");
                PhysicalLengthPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FieldNumber` :");
                FieldNumberPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.FieldProperty` :");
                FieldPropertyPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Hidden` :");
                HiddenPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.Group` :");
                GroupPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.ShiftState` :");
                ShiftStatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                // SourceFields and FieldAttributes get the same clause shape as the option-style
                // properties, even though the matching walks them with MultiMatch; the written
                // text alone does not distinguish them.
                builder.Append("@`_.SourceFields` :");
                SourceFieldsPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                builder.Append("&");
                builder.Append("(");
                // This is the last clause, so no & follows it.
                builder.Append("@`_.FieldAttributes` :");
                FieldAttributesPropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the clause group opened after the colon.
                builder.Append(")");
                // Closes the outermost parenthesis. This method's own parentheses balance, so the
                // builder's text is well nested as long as each property matcher's text is.
                builder.Append(")");
            }



        }
        /// <summary>
        /// Matches an InfPcStartOptions node on its two optional properties, StartDate then
        /// StartTime. It offers a single-result Match and a multi-result MultiMatchCompound that
        /// apply the same presence rule, plus a pattern writer.
        /// </summary>
        public class InfPcStartOptionsMatcher
          : Artinsoft.Common.Tools.Matching.BaseTypeMatcher
        {
            /// <summary>
            /// Option matcher for StartDate, fixed by the constructor. When Specified is false, the
            /// node must have no StartDate; when it is true, the node must have one, and its value
            /// goes to the Matcher inside.
            /// </summary>
            private
                Artinsoft.Common.Tools.Matching.OptionMatcher
                    StartDatePropMatcher;
            /// <summary>
            /// Option matcher for StartTime, with the same contract as the StartDate one.
            /// </summary>
            private
                Artinsoft.Common.Tools.Matching.OptionMatcher
                    StartTimePropMatcher;
            /// <summary>
            /// constructor
            /// </summary>
            public
                InfPcStartOptionsMatcher(
                    Artinsoft.Common.Tools.Matching.OptionMatcher
                        StartDatePropMatcher,
                    Artinsoft.Common.Tools.Matching.OptionMatcher
                        StartTimePropMatcher)
            {
                // Both arguments must be non-null, because every method reads Specified or calls
                // into them without a check.
                this.StartDatePropMatcher =
                    StartDatePropMatcher;
                this.StartTimePropMatcher =
                    StartTimePropMatcher;
            }
            /// <summary>
            /// Match
            /// </summary>
            public
                override
                    Artinsoft.Common.Tools.Matching.IMatchResult
                Match(
                    Artinsoft.Common.AST.ICompound
                        compound)
            {
                // bsa is the accumulated result that Match returns on success.
                Artinsoft.Common.Tools.Matching.IMatchResult
                    bsa;
                // Any compound that is not an InfPcStartOptions, including null, goes to the else
                // branch and gets MatchResult.Fail.
                if ( ( ( object )compound ) is InfPcStartOptions)
                {
                    Artinsoft.Common.Tools.Matching.IMatchResult
                        txt;
                    InfPcStartOptions
                        c =
                            ( ( InfPcStartOptions )( ( object )compound ) );
                    // bsa starts as a successful result, and each passing property's result is
                    // combined into it in order, StartDate first.
                    bsa =
                        new Artinsoft.Common.Tools.Matching.MatchResult( true );
                    // StartDate with a Specified matcher: the value alone is matched through
                    // MatchCompound, which returns one result instead of a sequence.
                    if ( c.StartDate.HasValue &&
                        StartDatePropMatcher.Specified )
                    {
                        txt =
                            StartDatePropMatcher.Matcher.MatchCompound(
                                c.StartDate.Value );
                    } else if ( !( c.StartDate.HasValue )
                        && !( StartDatePropMatcher.Specified ) ) {
                        // With neither a StartDate nor a constraint on it, a fresh successful
                        // result is used, so the same check and combine below apply.
                        txt =
                            new Artinsoft.Common.Tools.Matching.MatchResult( true );
                    } else {
                        // A StartDate without a Specified matcher, or a Specified matcher without
                        // a StartDate, fails outright.
                        txt = Artinsoft.Common.Tools.Matching.MatchResult.Fail;
                    }
                    // The first failure is returned as is, whether it came from the sub-matcher or
                    // is MatchResult.Fail; bsa is dropped and StartTime is never looked at.
                    // Example: StartDate is absent while StartDatePropMatcher is Specified, so
                    // Fail is returned at once.
                    if ( !( txt.Success ) ) {
                        return txt;
                    }
                    // Combine merges the StartDate result into bsa; it runs only after Success has
                    // been confirmed.
                    bsa = bsa.Combine( txt );
                    // StartTime follows the same presence rule as StartDate and is the second and
                    // last property.
                    if ( c.StartTime.HasValue &&
                        StartTimePropMatcher.Specified )
                    {
                        txt =
                            StartTimePropMatcher.Matcher.MatchCompound(
                                c.StartTime.Value );
                    } else if ( !( c.StartTime.HasValue )
                        && !( StartTimePropMatcher.Specified ) ) {
                        txt =
                            new Artinsoft.Common.Tools.Matching.MatchResult( true );
                    } else {
                        txt = Artinsoft.Common.Tools.Matching.MatchResult.Fail;
                    }
                    // A StartTime failure is also returned as is; the StartDate result already
                    // combined into bsa is discarded.
                    if ( !( txt.Success ) ) {
                        return txt;
                    }
                    // Example: StartDate is present with a Specified matcher that succeeds, and
                    // StartTime is absent with an unspecified matcher. bsa ends as the initial
                    // success combined with the StartDate result and then with a fresh success.
                    bsa = bsa.Combine( txt );
                } else
                {
                    // Wrong node type: the result is Fail, and neither property is examined.
                    bsa = 
                      Artinsoft.Common.Tools.Matching.MatchResult.Fail;
                }
                // Reached only when both properties passed or the type test failed; an early
                // property failure has already returned.
                return bsa;
            }
            /// <summary>
            /// MultiMatchCompound
            /// </summary>
            /// <param name="compound">The compound</param>
            /// <param name="currBs">The match results</param>
            /// <param name="ctxt">the match context</param>
            public override System.Collections.Generic.IEnumerable<Artinsoft.Common.Tools.Matching.IMatchResult> MultiMatchCompound( 
                Artinsoft.Common.AST.ICompound compound,
                Artinsoft.Common.Tools.Matching.IMatchResult currBs, 
                Artinsoft.Common.Tools.Matching.IMatchContext ctxt ) 
            {
                // Uses the same running-result scheme as the field matcher above, with two levels:
                // StartDate, then StartTime.
                Artinsoft.Common.Tools.Matching.IMatchResult crc = currBs;
                // A compound that is not an InfPcStartOptions, or a null one, yields nothing.
                if ( ( ( object )compound ) is InfPcStartOptions ) {
                    InfPcStartOptions c =
                        ( ( InfPcStartOptions )( ( object )compound ) );
                    System.
                        Collections.Generic.IEnumerable<Artinsoft.Common.Tools.Matching.IMatchResult>
                            eps;
                    // For StartDate, the sub-matcher's MultiMatchCompound runs from currBs when
                    // the value exists and the matcher is Specified.
                    if ( c.StartDate.HasValue && StartDatePropMatcher
                        .Specified ) {
                        eps = StartDatePropMatcher.Matcher
                            .MultiMatchCompound(
                                c.StartDate.Value, crc, ctxt );
                    } else if ( !( c.StartDate.HasValue )
                        && !( StartDatePropMatcher.Specified ) ) {
                        eps =
                            Artinsoft.Common.Tools.Matching.MatchResult.SingleElementSequence( crc );
                    } else {
                        // A mismatch on StartDate ends the iterator before anything is yielded.
                        yield break;
                    }
                    foreach (
                        Artinsoft.Common.Tools.Matching.IMatchResult
                            eot in eps ) {
                        System.Collections.Generic.IEnumerable<Artinsoft.Common.Tools.Matching.IMatchResult> dip;
                        // crc is reset to each StartDate alternative so that StartTime matching
                        // starts from the right path.
                        crc = eot;
                        if ( c.StartTime.HasValue && StartTimePropMatcher
                            .Specified ) {
                            dip =
                                StartTimePropMatcher.Matcher
                                    .MultiMatchCompound(
                                        c.StartTime.Value, crc, ctxt );
                        } else if (
                            !( c.StartTime.HasValue )
                            && !( StartTimePropMatcher.Specified ) ) {
                            dip =
                                Artinsoft.Common.Tools.Matching.MatchResult.SingleElementSequence( crc );
                        } else {
                            // break leaves the StartDate loop and, with nothing after it, ends the
                            // iterator. Because the StartTime test depends only on c and the
                            // matcher, its first failure comes before any yield, so the sequence
                            // is empty; in Match, the same case returns a failure.
                            break;
                        }
                        foreach (
                            Artinsoft.Common.Tools.Matching.IMatchResult
                                eor in dip ) {
                            crc = eor;
                            // Each StartTime alternative is a complete match and is yielded at
                            // once, before the next alternative is computed.
                            yield return crc;
                        }
                    }
                }
            }



            /// <summary>
            /// GenerateMatchinePattern
            /// </summary>
            /// <param name="builder">The builder</param>
            public override void GenerateMatchinePattern(System.Text.StringBuilder builder)
            {
                // Writes (InfPcStartOptions _: ((@`_.StartDate` :D)&(@`_.StartTime` :T))), where D
                // and T are whatever the two property matchers append, in the order the matching
                // methods test them.
                builder.Append("(");
                builder.Append("InfPcStartOptions _");
                builder.Append(": (");
                builder.Append("(");
                builder.Append("@`_.StartDate` :");
                StartDatePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // This is the only &, and it separates the two clauses.
                builder.Append("&");
                builder.Append("(");
                builder.Append("@`_.StartTime` :");
                StartTimePropMatcher.GenerateMatchinePattern(builder);
                builder.Append(")");
                // Closes the clause group; the next Append closes the outer parenthesis opened
                // first.
                builder.Append(")");
                builder.Append(")");
            }

        }
    }
}

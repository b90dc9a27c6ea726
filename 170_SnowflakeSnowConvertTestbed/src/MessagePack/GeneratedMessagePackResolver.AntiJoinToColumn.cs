#pragma warning disable 618
#pragma warning disable 612
#pragma warning disable 414
#pragma warning disable 168

namespace MessagePack
{
    using System;
    using System.Buffers;
    using System.Collections.Generic;

    internal partial class GeneratedMessagePackResolver : global::MessagePack.IFormatterResolver
    {
        internal partial class Snowflake
        {
            internal partial class SnowConvert
            {
                internal partial class Testbed
                {
                    internal partial class State
                    {
                        internal sealed partial class AntiJoinStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.AntiJoinState>
                        {
                        }

                        /// <summary>
                        /// Writes a BranchColumnRefState as a five-element array of strings in the
                        /// order Table, Column, Type, ViaVariable, Source, and reads that array
                        /// back positionally into a new object.
                        /// </summary>
                        internal sealed class BranchColumnRefStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.BranchColumnRefState>
                        {

                            /// <summary>
                            /// The writer is a ref struct passed by ref, so every value written
                            /// here advances the caller's own buffer position, and the nested
                            /// formatter calls append to the same output.
                            /// </summary>
                            public void Serialize(ref MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.BranchColumnRefState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // A null object becomes a single nil token with no array header,
                                // which is exactly what TryReadNil in Deserialize recognises and
                                // turns back into null.
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                // The resolver is read once from options and reused for every
                                // field, and nested lookups go through it, so a custom resolver
                                // supplied in options also controls how the string values are
                                // encoded.
                                var formatterResolver = options.Resolver;
                                // The header count must equal the number of values written below;
                                // if they differ, whoever reads the stream next sees the array end
                                // early or sees stray trailing tokens.
                                writer.WriteArrayHeader(5);
                                // The write order is the wire contract: Table is index 0, Column
                                // 1, Type 2, ViaVariable 3 and Source 4, matching the case labels
                                // in Deserialize, so moving a line here reassigns values to the
                                // wrong properties on read.
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Table, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Column, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Type, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ViaVariable, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Source, options);
                            }

                            /// <summary>
                            /// Reads nil as null; otherwise reads an array of any length, assigning
                            /// the first five elements by index and discarding the rest, so data
                            /// written with fewer or more fields still loads.
                            /// </summary>
                            public global::Snowflake.SnowConvert.Testbed.State.BranchColumnRefState Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // TryReadNil consumes the token only when it is nil; for any other
                                // token the reader stays put and the array header is read next.
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // DepthStep increments reader.Depth and throws once the configured
                                // maximum object depth is exceeded, bounding how deeply nested
                                // input can recurse; the matching decrement is the Depth-- before
                                // the return.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                // ReadArrayHeader throws if the next token is not an array, for
                                // example a map, so this formatter accepts only the positional
                                // array layout that Serialize writes.
                                var length = reader.ReadArrayHeader();
                                // These locals start as null so that any element missing from a
                                // shorter array leaves its property null in the result.
                                var __Table__ = default(string);
                                var __Column__ = default(string);
                                var __Type__ = default(string);
                                var __ViaVariable__ = default(string);
                                var __Source__ = default(string);

                                // Indexes drive the assignment: for an array of length 3 only
                                // Table, Column and Type are read and ViaVariable and Source stay
                                // null; for length 7 indexes 5 and 6 fall to the default branch.
                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __Table__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            __Column__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            __Type__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 3:
                                            __ViaVariable__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 4:
                                            __Source__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        // Skip consumes one whole element, including any nested
                                        // array or map, so unknown trailing elements are discarded
                                        // and the reader ends positioned after the full array.
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // The object is built only after the loop, through an object
                                // initializer, so the properties must be settable, and the values
                                // arrive in the same shape whatever order they were read in.
                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.BranchColumnRefState
                                {
                                    Table = __Table__,
                                    Column = __Column__,
                                    Type = __Type__,
                                    ViaVariable = __ViaVariable__,
                                    Source = __Source__,
                                };
                                // Undoes the DepthStep above so the depth counter reflects only
                                // formatters still in progress once this one returns.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Writes a CheckConstraintState as a three-element array: the Raw string
                        /// at index 0, the Root expression at index 1 and the Diagnostics list at
                        /// index 2, and reads it back the same way.
                        /// </summary>
                        internal sealed class CheckConstraintStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.CheckConstraintState>
                        {

                            public void Serialize(ref MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.CheckConstraintState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // Three values follow, one for each property, and the count must
                                // stay in step with the writes below.
                                writer.WriteArrayHeader(3);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Raw, options);
                                // Root is a nested ExprState whose formatter comes from the same
                                // resolver, so it is written inline as element 1 using whatever
                                // layout that formatter uses, and it gets the same options.
                                formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.ExprState>().Serialize(ref writer, value.Root, options);
                                // The diagnostics list is written as one element, whatever its
                                // length; a list of four diagnostics still occupies only index 2
                                // of this outer array.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.PredicateDiagnosticState>>().Serialize(ref writer, value.Diagnostics, options);
                            }

                            public global::Snowflake.SnowConvert.Testbed.State.CheckConstraintState Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // A nil token in place of the array yields a null
                                // CheckConstraintState, mirroring the null branch in Serialize.
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Raises the reader's depth before any nested ExprState or
                                // diagnostics list is read under it; the depth is lowered again
                                // just before the return.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                // The element count is taken from the input rather than assumed to
                                // be 3, so shorter or longer arrays are handled by the loop below.
                                var length = reader.ReadArrayHeader();
                                var __Raw__ = default(string);
                                var __Root__ = default(global::Snowflake.SnowConvert.Testbed.State.ExprState);
                                // Root and Diagnostics default to null, so an array of length 1
                                // produces an object carrying only Raw.
                                var __Diagnostics__ = default(global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.PredicateDiagnosticState>);

                                // Each iteration consumes exactly one element, either through a
                                // formatter or through Skip, which keeps the reader aligned with
                                // the next index.
                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __Raw__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            // The nested formatter reads the whole Root value,
                                            // however deeply it nests, before control returns for
                                            // index 2.
                                            __Root__ = formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.ExprState>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            __Diagnostics__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.PredicateDiagnosticState>>().Deserialize(ref reader, options);
                                            break;
                                        // Indexes 3 and above are consumed and dropped, so arrays
                                        // with extra trailing elements still load into the three
                                        // known properties.
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // Built after every element has been read, so a failure partway
                                // through throws before any object exists.
                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.CheckConstraintState
                                {
                                    Raw = __Raw__,
                                    Root = __Root__,
                                    Diagnostics = __Diagnostics__,
                                };
                                // Pairs with the DepthStep at the top of this method.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Writes a ClusterState as a six-element array: an integer ClusterId
                        /// followed by five lists (Members, SharedKeys, TemporalAlignments,
                        /// ExclusionConstraints and CompositeSharedKeys), and reads them back by
                        /// position.
                        /// </summary>
                        internal sealed class ClusterStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.ClusterState>
                        {

                            public void Serialize(ref MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.ClusterState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // Six values follow: one integer and five lists, each list
                                // counting as a single element however many items it holds.
                                writer.WriteArrayHeader(6);
                                // The int is written directly rather than through a formatter, and
                                // MessagePack picks the shortest integer form, so a ClusterId of 5
                                // takes a single positive fixint byte while larger values use
                                // wider encodings.
                                writer.Write(value.ClusterId);
                                // Each list is written as one nested element at a fixed index,
                                // Members at 1 through CompositeSharedKeys at 5, and the element
                                // type's formatter is resolved through options.Resolver.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.Members, options);
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.SharedKeyGroup>>().Serialize(ref writer, value.SharedKeys, options);
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ClusterTemporalAlignment>>().Serialize(ref writer, value.TemporalAlignments, options);
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ExclusionConstraintGroup>>().Serialize(ref writer, value.ExclusionConstraints, options);
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.CompositeSharedKeyGroup>>().Serialize(ref writer, value.CompositeSharedKeys, options);
                            }

                            /// <summary>
                            /// Reads nil as null; otherwise fills ClusterId and the five lists from
                            /// the first six array elements and skips any further ones.
                            /// </summary>
                            public global::Snowflake.SnowConvert.Testbed.State.ClusterState Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Raises the reader's depth before the nested lists are read; the
                                // matching decrement comes just before the return.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                // ClusterId defaults to 0, so a ClusterState read from an empty
                                // array cannot be told apart from one whose ClusterId really is 0.
                                var __ClusterId__ = default(int);
                                // The list locals start as null, so any list missing from a short
                                // array stays null rather than becoming empty.
                                var __Members__ = default(global::System.Collections.Generic.IReadOnlyList<string>);
                                var __SharedKeys__ = default(global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.SharedKeyGroup>);
                                var __TemporalAlignments__ = default(global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ClusterTemporalAlignment>);
                                var __ExclusionConstraints__ = default(global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ExclusionConstraintGroup>);
                                var __CompositeSharedKeys__ = default(global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.CompositeSharedKeyGroup>);

                                // One element is consumed per index; for example, an array of
                                // length 2 sets ClusterId and Members and leaves the other four
                                // lists null.
                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            // ReadInt32 accepts whichever integer width the writer
                                            // chose, so a ClusterId stored as a one-byte fixint
                                            // reads back the same as one stored in a wider form.
                                            __ClusterId__ = reader.ReadInt32();
                                            break;
                                        case 1:
                                            __Members__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            // Each list formatter consumes its whole nested array
                                            // before the loop moves on, so the next index lines up
                                            // with the next top-level element.
                                            __SharedKeys__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.SharedKeyGroup>>().Deserialize(ref reader, options);
                                            break;
                                        case 3:
                                            __TemporalAlignments__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ClusterTemporalAlignment>>().Deserialize(ref reader, options);
                                            break;
                                        case 4:
                                            __ExclusionConstraints__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ExclusionConstraintGroup>>().Deserialize(ref reader, options);
                                            break;
                                        case 5:
                                            __CompositeSharedKeys__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.CompositeSharedKeyGroup>>().Deserialize(ref reader, options);
                                            break;
                                        // Indexes 6 and above are skipped whole, which keeps the
                                        // reader aligned when an array carries more elements than
                                        // this formatter knows about.
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // ClusterId is always set on the result, either to the value read
                                // or to 0; the five lists may be null.
                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.ClusterState
                                {
                                    ClusterId = __ClusterId__,
                                    Members = __Members__,
                                    SharedKeys = __SharedKeys__,
                                    TemporalAlignments = __TemporalAlignments__,
                                    ExclusionConstraints = __ExclusionConstraints__,
                                    CompositeSharedKeys = __CompositeSharedKeys__,
                                };
                                // Restores the depth raised at the start of this method.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Writes a ClusterTemporalAlignment as a four-element string array in the
                        /// order Table, ColumnDeb, ColumnFin, MustSpan, and reads it back by
                        /// position.
                        /// </summary>
                        internal sealed class ClusterTemporalAlignmentFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.ClusterTemporalAlignment>
                        {

                            public void Serialize(ref MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.ClusterTemporalAlignment value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // Four values follow, and the count must match the four writes
                                // below.
                                writer.WriteArrayHeader(4);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Table, options);
                                // ColumnDeb sits at index 1 and ColumnFin at index 2; swapping
                                // these two writes would swap the values on read with no error,
                                // since both are strings.
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ColumnDeb, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ColumnFin, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.MustSpan, options);
                            }

                            public global::Snowflake.SnowConvert.Testbed.State.ClusterTemporalAlignment Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // A nil token gives back a null alignment, matching the null
                                // branch in Serialize.
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Raises the depth before the elements are read; it is lowered
                                // again just before the return.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                // The loop trusts this count, so an array of length 2 fills only
                                // Table and ColumnDeb and leaves ColumnFin and MustSpan null.
                                var length = reader.ReadArrayHeader();
                                var __Table__ = default(string);
                                var __ColumnDeb__ = default(string);
                                var __ColumnFin__ = default(string);
                                var __MustSpan__ = default(string);

                                // Reads exactly length elements, assigning indexes 0 to 3 and
                                // skipping the rest.
                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __Table__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            __ColumnDeb__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            __ColumnFin__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 3:
                                            __MustSpan__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        // Skip consumes one entire element, so unknown trailing
                                        // data does not disturb whatever the caller reads next.
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // Constructed only after every array element has been consumed,
                                // with missing strings left null.
                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.ClusterTemporalAlignment
                                {
                                    Table = __Table__,
                                    ColumnDeb = __ColumnDeb__,
                                    ColumnFin = __ColumnFin__,
                                    MustSpan = __MustSpan__,
                                };
                                // Pairs with the DepthStep above.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Writes a ColumnDerivationState as a five-element array: FromColumn, a
                        /// nested Expression, MinedIn, CarriedFrom and Source, in that order, and
                        /// reads it back by position.
                        /// </summary>
                        internal sealed class ColumnDerivationStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.ColumnDerivationState>
                        {

                            public void Serialize(ref MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.ColumnDerivationState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // Five values follow; the Expression counts as one element even
                                // when it is a nested structure.
                                writer.WriteArrayHeader(5);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.FromColumn, options);
                                // The expression goes through the ExprState formatter from the
                                // resolver and occupies index 1, so everything after it shifts to
                                // indexes 2 through 4.
                                formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.ExprState>().Serialize(ref writer, value.Expression, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.MinedIn, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.CarriedFrom, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Source, options);
                            }

                            /// <summary>
                            /// Reads nil as null; otherwise assigns the first five elements by
                            /// index and skips any beyond them.
                            /// </summary>
                            public global::Snowflake.SnowConvert.Testbed.State.ColumnDerivationState Deserialize(ref MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // The depth rises here, before the nested Expression can be read,
                                // and falls again before the return.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                // An array shorter than five leaves the trailing properties null;
                                // for example, length 2 yields only FromColumn and Expression.
                                var length = reader.ReadArrayHeader();
                                var __FromColumn__ = default(string);
                                var __Expression__ = default(global::Snowflake.SnowConvert.Testbed.State.ExprState);
                                var __MinedIn__ = default(string);
                                var __CarriedFrom__ = default(string);
                                var __Source__ = default(string);

                                // Each pass consumes one element, so the reader stays in step with
                                // the index even across the nested expression.
                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __FromColumn__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            // The nested formatter reads the whole expression
                                            // before control returns for index 2.
                                            __Expression__ = formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.ExprState>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            __MinedIn__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 3:
                                            __CarriedFrom__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 4:
                                            __Source__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        // Extra elements past index 4 are consumed and ignored.
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // Built after all reads, with any element that was absent left as
                                // its null default.
                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.ColumnDerivationState
                                {
                                    FromColumn = __FromColumn__,
                                    Expression = __Expression__,
                                    MinedIn = __MinedIn__,
                                    CarriedFrom = __CarriedFrom__,
                                    Source = __Source__,
                                };
                                // Restores the depth raised at the start of this method.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        internal sealed partial class ColumnStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.ColumnState>
                        {

                            /// <summary>
                            /// Writes a ColumnState as one 49-element array: non-nullable flags go
                            /// straight to the writer, while strings, nullable numbers and
                            /// booleans, lists and nested states go through resolver formatters,
                            /// all at fixed positions from Name at index 0 to IsXml at index 48.
                            /// </summary>
                            public void Serialize(ref MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.ColumnState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // 49 is the exact number of writes below, from Name through IsXml;
                                // adding or removing a property means changing this count in step,
                                // or the stream becomes malformed for whatever follows it.
                                writer.WriteArrayHeader(49);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Name, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Type, options);
                                // Plain bool properties such as Nullable (index 2) and Unique
                                // (index 3) are written directly as MessagePack true or false, one
                                // byte each, with no null form.
                                writer.Write(value.Nullable);
                                writer.Write(value.Unique);
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.Enum, options);
                                // Nullable values such as NullFraction (index 5) go through the
                                // formatter for double?, which has to represent both a missing
                                // value and a number, unlike the plain flags.
                                formatterResolver.GetFormatterWithVerify<double?>().Serialize(ref writer, value.NullFraction, options);
                                formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.RangeState>().Serialize(ref writer, value.Range, options);
                                formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.PeriodState>().Serialize(ref writer, value.PartitionPeriod, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.CheckPredicate, options);
                                // Five type flags follow one after another, IsInteger at index 9
                                // through IsBoolean at index 13.
                                writer.Write(value.IsInteger);
                                writer.Write(value.IsNumber);
                                writer.Write(value.IsString);
                                writer.Write(value.IsDate);
                                writer.Write(value.IsBoolean);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.SemanticType, options);
                                // Check is a nested CheckConstraintState written as the single
                                // element at index 15 through the resolver's formatter for that
                                // type.
                                formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.CheckConstraintState>().Serialize(ref writer, value.Check, options);
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.MustInclude, options);
                                writer.Write(value.InferredUnique);
                                writer.Write(value.EnumInferred);
                                // Precision (index 19) and Scale (index 20) are nullable ints, and
                                // IntegerLow and IntegerHigh (indexes 21 and 22) are nullable
                                // longs, each taking one array slot whether or not it holds a
                                // value.
                                formatterResolver.GetFormatterWithVerify<int?>().Serialize(ref writer, value.Precision, options);
                                formatterResolver.GetFormatterWithVerify<int?>().Serialize(ref writer, value.Scale, options);
                                formatterResolver.GetFormatterWithVerify<long?>().Serialize(ref writer, value.IntegerLow, options);
                                formatterResolver.GetFormatterWithVerify<long?>().Serialize(ref writer, value.IntegerHigh, options);
                                writer.Write(value.IsBinary);
                                writer.Write(value.IsIdentity);
                                formatterResolver.GetFormatterWithVerify<int?>().Serialize(ref writer, value.KeyByteWidth, options);
                                formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.StringLayoutState>().Serialize(ref writer, value.StringLayout, options);
                                writer.Write(value.IsEtlComputed);
                                writer.Write(value.HasDefault);
                                // UseDerivedMagnitudeHigh sits at index 29 and IsDatetime, written
                                // directly, at 30.
                                formatterResolver.GetFormatterWithVerify<long?>().Serialize(ref writer, value.UseDerivedMagnitudeHigh, options);
                                writer.Write(value.IsDatetime);
                                // CaseInsensitive is a nullable bool routed through a formatter,
                                // whereas the flag before it is written directly; the two styles
                                // differ only in whether an absent value can be expressed.
                                formatterResolver.GetFormatterWithVerify<bool?>().Serialize(ref writer, value.CaseInsensitive, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.DefaultValue, options);
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.ClosedLiteralDomain, options);
                                // EtlKeyed (index 34) and, later, WorkloadKeyed (index 39) are
                                // plain flags written directly.
                                writer.Write(value.EtlKeyed);
                                formatterResolver.GetFormatterWithVerify<bool?>().Serialize(ref writer, value.IsComputed, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ComputedExpression, options);
                                // ComputedInputs is a string list written as the single element at
                                // index 37, however many inputs it holds.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.ComputedInputs, options);
                                formatterResolver.GetFormatterWithVerify<bool?>().Serialize(ref writer, value.ComputedCallsFunction, options);
                                writer.Write(value.WorkloadKeyed);
                                formatterResolver.GetFormatterWithVerify<int?>().Serialize(ref writer, value.RowByteWidth, options);
                                formatterResolver.GetFormatterWithVerify<bool?>().Serialize(ref writer, value.RowByteFixed, options);
                                formatterResolver.GetFormatterWithVerify<int?>().Serialize(ref writer, value.RetypedTextWidth, options);
                                // Derivation at index 43 is a nested ColumnDerivationState encoded
                                // by whatever formatter the resolver supplies for that type,
                                // followed by AnswerClrType at index 44.
                                formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.ColumnDerivationState>().Serialize(ref writer, value.Derivation, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.AnswerClrType, options);
                                // ComputedValue is a nested ExprState at index 45, and NumericLow
                                // and NumericHigh after it are strings, not numbers.
                                formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.ExprState>().Serialize(ref writer, value.ComputedValue, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NumericLow, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.NumericHigh, options);
                                // IsXml is the last element at index 48; a new property appended
                                // after it keeps every earlier index unchanged.
                                formatterResolver.GetFormatterWithVerify<bool?>().Serialize(ref writer, value.IsXml, options);
                            }
                        }
                    }
                }
            }
        }
    }
}

#pragma warning restore 168
#pragma warning restore 414
#pragma warning restore 618
#pragma warning restore 612

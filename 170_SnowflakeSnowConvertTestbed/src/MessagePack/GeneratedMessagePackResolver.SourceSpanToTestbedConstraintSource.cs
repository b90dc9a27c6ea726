/*
 * Converts several testbed state records (string layouts, string segments, temporal alignments,
 * temporal window bindings and their filters, and constraint sources) to and from MessagePack,
 * each encoded as a positional array. Every Serialize writes a fixed-length array header, then
 * each property in a fixed order, passing nested values and lists to formatters fetched from
 * options.Resolver. The matching Deserialize reads array elements by index, so each field's case
 * number must equal its write position. Readers accept shorter arrays, leaving absent fields at
 * their defaults, and longer ones, skipping unknown elements; nil stands for a null object in both
 * directions.
 */
namespace MessagePack;

using System;
using System.Collections.Generic;
using MessagePack;
using MessagePack.Formatters;
using Snowflake.SnowConvert.Testbed.State;

internal partial class GeneratedMessagePackResolver
{
    internal partial class Snowflake
    {
        internal partial class SnowConvert
        {
            internal partial class Testbed
            {
                internal partial class State
                {
                    internal sealed partial class SourceSpanStateFormatter : IMessagePackFormatter<SourceSpanState>
                    {
                    }

                    /// <summary>
                    /// Encodes StringLayoutState as a six-element array whose positions are the
                    /// wire contract: 0 min length, 1 prefixes, 2 suffixes, 3 required literals, 4
                    /// segments, 5 middle values; reordering either method without the other swaps
                    /// data silently or fails on a type mismatch.
                    /// </summary>
                    internal sealed class StringLayoutStateFormatter : IMessagePackFormatter<StringLayoutState>
                    {
                        /// <summary>
                        /// Rebuilds a StringLayoutState by reading the array into locals by
                        /// position and only then constructing the object, so the property values
                        /// never depend on the order the initializer lists them in.
                        /// </summary>
                        public StringLayoutState Deserialize(
                            ref MessagePackReader reader,
                            MessagePackSerializerOptions options)
                        {
                            // TryReadNil consumes a nil token and returns true, which mirrors the
                            // WriteNil branch of Serialize; this early return happens before
                            // DepthStep, so no depth bookkeeping is needed for a null object.
                            if (reader.TryReadNil())
                            {
                                return null!;
                            }

                            // DepthStep raises reader.Depth and throws when the options' maximum
                            // object graph depth is exceeded, guarding against deeply nested
                            // input; the decrement after the loop restores the count on the
                            // success path.
                            options.Security.DepthStep(ref reader);
                            // The resolver is read once here and used for every nested field, so
                            // all lists and nested records in this object resolve through the same
                            // formatter set.
                            IFormatterResolver resolver = options.Resolver;
                            // The element count comes from the stream, not from the 6 that
                            // Serialize writes, so data written with fewer or more fields can
                            // still be read.
                            int length = reader.ReadArrayHeader();
                            // Every local starts at its default, so any field whose index lies
                            // beyond the array length stays null in the result; an empty array
                            // yields a StringLayoutState with all six properties null.
                            int? minLength = default;
                            IReadOnlyList<string> prefixes = default;
                            IReadOnlyList<string> suffixes = default;
                            IReadOnlyList<RequiredLiteralState> requiredLiterals = default;
                            IReadOnlyList<StringSegmentState> segments = default;
                            IReadOnlyList<MiddleValueState> middleValues = default;
                            // Worked example: a 4-element array runs cases 0 to 3 and leaves
                            // segments and middleValues null; an 8-element array fills all six
                            // fields, then indices 6 and 7 match no case and fall through to Skip.
                            for (int i = 0; i < length; i++)
                            {
                                // Each matched case ends with continue, so only indices without a
                                // case reach the Skip below; a missing continue would skip the
                                // next element too and shift every later field.
                                switch (i)
                                {
                                    case 0:
                                        // MinLength uses the nullable int formatter, so a nil
                                        // element reads back as null instead of throwing as the
                                        // ReadInt32 calls in StringSegmentStateFormatter would.
                                        minLength = resolver
                                            .GetFormatterWithVerify<int?>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 1:
                                        // Prefixes and suffixes share the same list-of-string
                                        // formatter; which one is filled depends only on whether
                                        // the element sits at position 1 or 2.
                                        prefixes = resolver
                                            .GetFormatterWithVerify<IReadOnlyList<string>>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 2:
                                        suffixes = resolver
                                            .GetFormatterWithVerify<IReadOnlyList<string>>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 3:
                                        // The element formatter for RequiredLiteralState is
                                        // whatever the resolver supplies; this method only fixes
                                        // that the list sits at position 3.
                                        requiredLiterals = resolver
                                            .GetFormatterWithVerify<IReadOnlyList<RequiredLiteralState>>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 4:
                                        // Segments at position 4 are read through the resolver's
                                        // list formatter, whose element type StringSegmentState
                                        // has its own formatter below.
                                        segments = resolver
                                            .GetFormatterWithVerify<IReadOnlyList<StringSegmentState>>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 5:
                                        // Position 5 is the last one this reader understands; any
                                        // later element is skipped.
                                        middleValues = resolver
                                            .GetFormatterWithVerify<IReadOnlyList<MiddleValueState>>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                }

                                // Skip advances past one whole element, including any nested
                                // arrays or maps inside it, which keeps the reader aligned on the
                                // next element boundary.
                                reader.Skip();
                            }

                            // The object is built only after the loop, so every property receives
                            // either the decoded value or its default in one step.
                            var result = new StringLayoutState
                            {
                                MinLength = minLength,
                                Prefixes = prefixes,
                                Suffixes = suffixes,
                                RequiredLiterals = requiredLiterals,
                                Segments = segments,
                                MiddleValues = middleValues,
                            };
                            // Undoes the DepthStep above; it must run once per successful call or
                            // sibling objects read later would be counted one level too deep.
                            reader.Depth--;
                            return result;
                        }

                        /// <summary>
                        /// Writes value as the same six-position array that Deserialize reads, or a
                        /// single nil when value is null.
                        /// </summary>
                        public void Serialize(
                            ref MessagePackWriter writer,
                            StringLayoutState value,
                            MessagePackSerializerOptions options)
                        {
                            // A null object becomes one nil token with no array header, which
                            // Deserialize maps back to null through TryReadNil.
                            if (value == null)
                            {
                                writer.WriteNil();
                                return;
                            }

                            // Nested fields are written with formatters from the same resolver the
                            // reader uses, so both directions agree on each field's encoding.
                            IFormatterResolver resolver = options.Resolver;
                            // The header count must equal the number of values written below; if
                            // they differed, a reader would take bytes of the following value as a
                            // field of this one.
                            writer.WriteArrayHeader(6);
                            // Position 0: a null MinLength is written as nil by the nullable int
                            // formatter and read back as null.
                            resolver
                                .GetFormatterWithVerify<int?>()
                                .Serialize(ref writer, value.MinLength, options);
                            // Positions 1 and 2 are both string lists, so swapping these two calls
                            // would still read without error but exchange prefixes and suffixes.
                            resolver
                                .GetFormatterWithVerify<IReadOnlyList<string>>()
                                .Serialize(ref writer, value.Prefixes, options);
                            resolver
                                .GetFormatterWithVerify<IReadOnlyList<string>>()
                                .Serialize(ref writer, value.Suffixes, options);
                            // Positions 3 to 5 follow in the same order as cases 3 to 5 of
                            // Deserialize.
                            resolver
                                .GetFormatterWithVerify<IReadOnlyList<RequiredLiteralState>>()
                                .Serialize(ref writer, value.RequiredLiterals, options);
                            resolver
                                .GetFormatterWithVerify<IReadOnlyList<StringSegmentState>>()
                                .Serialize(ref writer, value.Segments, options);
                            resolver
                                .GetFormatterWithVerify<IReadOnlyList<MiddleValueState>>()
                                .Serialize(ref writer, value.MiddleValues, options);
                        }
                    }

                    /// <summary>
                    /// Encodes StringSegmentState as a three-element array: 0 offset from end, 1
                    /// width, 2 value domain; the two integers are written and read directly rather
                    /// than through the resolver.
                    /// </summary>
                    internal sealed class StringSegmentStateFormatter : IMessagePackFormatter<StringSegmentState>
                    {
                        /// <summary>
                        /// Reads the segment array into locals by position and builds the
                        /// StringSegmentState after the loop, following the same nil, depth and
                        /// skip pattern as the other formatters here.
                        /// </summary>
                        public StringSegmentState Deserialize(
                            ref MessagePackReader reader,
                            MessagePackSerializerOptions options)
                        {
                            // A nil token yields a null segment without touching the depth
                            // counter.
                            if (reader.TryReadNil())
                            {
                                return null!;
                            }

                            // Depth is stepped even though this record has no nested records, so a
                            // segment inside a layout inside a list counts toward the same limit.
                            options.Security.DepthStep(ref reader);
                            IFormatterResolver resolver = options.Resolver;
                            // Worked example: a 1-element array sets offsetFromEnd and leaves
                            // width at 0 and valueDomain null; a 5-element array fills all three
                            // fields and skips indices 3 and 4.
                            int length = reader.ReadArrayHeader();
                            // Defaults of 0 for both integers mean a missing offset or width
                            // cannot be told apart from an explicit zero after reading.
                            int offsetFromEnd = default;
                            int width = default;
                            string valueDomain = default;
                            for (int i = 0; i < length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        // ReadInt32 accepts any MessagePack integer encoding that
                                        // fits in an int but throws on nil or a non-integer token,
                                        // so a nil here fails instead of producing a default.
                                        offsetFromEnd = reader.ReadInt32();
                                        continue;
                                    case 1:
                                        // Width has the same rule as the offset: it must be an
                                        // integer in int range, or the read fails.
                                        width = reader.ReadInt32();
                                        continue;
                                    case 2:
                                        // The value domain string goes through the resolver's
                                        // string formatter, which is the formatter that decides
                                        // how a nil element is read back.
                                        valueDomain = resolver
                                            .GetFormatterWithVerify<string>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                }

                                // Reached only for indices 3 and up, which this version of the
                                // record does not define.
                                reader.Skip();
                            }

                            // Initializer order is irrelevant here; only the case numbers above
                            // tie each property to its position.
                            var result = new StringSegmentState
                            {
                                OffsetFromEnd = offsetFromEnd,
                                Width = width,
                                ValueDomain = valueDomain,
                            };
                            // Balances the DepthStep made after the nil check.
                            reader.Depth--;
                            return result;
                        }

                        /// <summary>
                        /// Writes a null segment as nil, otherwise the three fields at positions 0
                        /// to 2.
                        /// </summary>
                        public void Serialize(
                            ref MessagePackWriter writer,
                            StringSegmentState value,
                            MessagePackSerializerOptions options)
                        {
                            // Returning right after WriteNil ensures no partial array is written
                            // for a null segment.
                            if (value == null)
                            {
                                writer.WriteNil();
                                return;
                            }

                            IFormatterResolver resolver = options.Resolver;
                            // The count 3 matches the three writes that follow and the three cases
                            // in Deserialize.
                            writer.WriteArrayHeader(3);
                            // writer.Write(int) uses the shortest MessagePack integer form for the
                            // value, for example 5 becomes a single fixint byte and 300 a
                            // three-byte uint16 form; ReadInt32 accepts each of these forms.
                            writer.Write(value.OffsetFromEnd);
                            writer.Write(value.Width);
                            // Position 2 goes through the resolver like the nested fields in the
                            // other formatters.
                            resolver
                                .GetFormatterWithVerify<string>()
                                .Serialize(ref writer, value.ValueDomain, options);
                        }
                    }

                    /// <summary>
                    /// Encodes TemporalAlignmentState as a three-element array of strings: 0
                    /// ColumnDeb, 1 ColumnFin, 2 MustSpan.
                    /// </summary>
                    internal sealed class TemporalAlignmentStateFormatter : IMessagePackFormatter<TemporalAlignmentState>
                    {
                        /// <summary>
                        /// Reads the three string positions into locals and builds the
                        /// TemporalAlignmentState after the loop.
                        /// </summary>
                        public TemporalAlignmentState Deserialize(
                            ref MessagePackReader reader,
                            MessagePackSerializerOptions options)
                        {
                            // Nil maps back to a null record.
                            if (reader.TryReadNil())
                            {
                                return null!;
                            }

                            // Depth is counted for this record even though its fields are all
                            // strings.
                            options.Security.DepthStep(ref reader);
                            IFormatterResolver resolver = options.Resolver;
                            // Worked example: a 2-element array fills ColumnDeb and ColumnFin and
                            // leaves MustSpan null.
                            int length = reader.ReadArrayHeader();
                            string columnDeb = default;
                            string columnFin = default;
                            string mustSpan = default;
                            // Because all three fields are strings, any element order would read
                            // without error, so the case numbers alone keep ColumnDeb, ColumnFin
                            // and MustSpan from being swapped.
                            for (int i = 0; i < length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        columnDeb = resolver
                                            .GetFormatterWithVerify<string>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 1:
                                        columnFin = resolver
                                            .GetFormatterWithVerify<string>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 2:
                                        mustSpan = resolver
                                            .GetFormatterWithVerify<string>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                }

                                // Elements past index 2 are skipped whole.
                                reader.Skip();
                            }

                            var result = new TemporalAlignmentState
                            {
                                ColumnDeb = columnDeb,
                                ColumnFin = columnFin,
                                MustSpan = mustSpan,
                            };
                            // Restores the depth counter raised by DepthStep.
                            reader.Depth--;
                            return result;
                        }

                        /// <summary>
                        /// Writes nil for a null record, otherwise the three strings in position
                        /// order.
                        /// </summary>
                        public void Serialize(
                            ref MessagePackWriter writer,
                            TemporalAlignmentState value,
                            MessagePackSerializerOptions options)
                        {
                            if (value == null)
                            {
                                writer.WriteNil();
                                return;
                            }

                            IFormatterResolver resolver = options.Resolver;
                            // Header count 3 matches the three string writes below and the three
                            // cases in Deserialize.
                            writer.WriteArrayHeader(3);
                            // Positions 0, 1 and 2 must stay in the same order as the cases of
                            // Deserialize.
                            resolver
                                .GetFormatterWithVerify<string>()
                                .Serialize(ref writer, value.ColumnDeb, options);
                            resolver
                                .GetFormatterWithVerify<string>()
                                .Serialize(ref writer, value.ColumnFin, options);
                            resolver
                                .GetFormatterWithVerify<string>()
                                .Serialize(ref writer, value.MustSpan, options);
                        }
                    }

                    /// <summary>
                    /// Encodes TemporalWindowBindingState as a nine-element array: six strings at
                    /// positions 0 to 5 (binding id, child table, child date column, parent table,
                    /// parent from column, parent to column), then child key columns, parent key
                    /// columns and parent filters at 6, 7 and 8.
                    /// </summary>
                    internal sealed class TemporalWindowBindingStateFormatter : IMessagePackFormatter<TemporalWindowBindingState>
                    {
                        /// <summary>
                        /// Reads up to nine positions into locals and builds the
                        /// TemporalWindowBindingState after the loop, with unread positions left
                        /// null.
                        /// </summary>
                        public TemporalWindowBindingState Deserialize(
                            ref MessagePackReader reader,
                            MessagePackSerializerOptions options)
                        {
                            // Nil yields a null binding before any depth bookkeeping.
                            if (reader.TryReadNil())
                            {
                                return null!;
                            }

                            // Depth is stepped here and again by any nested record formatter that
                            // steps it, so the filter list adds to the depth of this binding.
                            options.Security.DepthStep(ref reader);
                            IFormatterResolver resolver = options.Resolver;
                            // Worked example: a 6-element array fills the six strings and leaves
                            // both key column lists and the filter list null.
                            int length = reader.ReadArrayHeader();
                            // All nine locals are reference types that default to null, so no
                            // field of a short array can read back as an empty string or empty
                            // list.
                            string bindingId = default;
                            string childTable = default;
                            string childDateColumn = default;
                            string parentTable = default;
                            string parentFromColumn = default;
                            string parentToColumn = default;
                            IReadOnlyList<string> childKeyColumns = default;
                            IReadOnlyList<string> parentKeyColumns = default;
                            IReadOnlyList<TemporalWindowFilterState> parentFilters = default;
                            // Positions 0 to 5 are all strings, so any order would decode without
                            // a type error; only the case numbers keep the table and column names
                            // on the right properties.
                            for (int i = 0; i < length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        bindingId = resolver
                                            .GetFormatterWithVerify<string>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 1:
                                        childTable = resolver
                                            .GetFormatterWithVerify<string>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 2:
                                        childDateColumn = resolver
                                            .GetFormatterWithVerify<string>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 3:
                                        parentTable = resolver
                                            .GetFormatterWithVerify<string>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 4:
                                        parentFromColumn = resolver
                                            .GetFormatterWithVerify<string>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 5:
                                        parentToColumn = resolver
                                            .GetFormatterWithVerify<string>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 6:
                                        // Child key columns at position 6 and parent key columns
                                        // at position 7 share one formatter type, so their
                                        // positions are the only thing that separates them.
                                        childKeyColumns = resolver
                                            .GetFormatterWithVerify<IReadOnlyList<string>>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 7:
                                        parentKeyColumns = resolver
                                            .GetFormatterWithVerify<IReadOnlyList<string>>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 8:
                                        // The filter list at position 8 uses the resolver's
                                        // element formatter for TemporalWindowFilterState.
                                        parentFilters = resolver
                                            .GetFormatterWithVerify<IReadOnlyList<TemporalWindowFilterState>>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                }

                                // Elements at index 9 and up are skipped whole.
                                reader.Skip();
                            }

                            // Properties are assigned from the locals in one initializer after
                            // every element has been consumed.
                            var result = new TemporalWindowBindingState
                            {
                                BindingId = bindingId,
                                ChildTable = childTable,
                                ChildDateColumn = childDateColumn,
                                ParentTable = parentTable,
                                ParentFromColumn = parentFromColumn,
                                ParentToColumn = parentToColumn,
                                ChildKeyColumns = childKeyColumns,
                                ParentKeyColumns = parentKeyColumns,
                                ParentFilters = parentFilters,
                            };
                            // Restores the depth counter raised after the nil check.
                            reader.Depth--;
                            return result;
                        }

                        /// <summary>
                        /// Writes nil for a null binding, otherwise the nine fields in position
                        /// order.
                        /// </summary>
                        public void Serialize(
                            ref MessagePackWriter writer,
                            TemporalWindowBindingState value,
                            MessagePackSerializerOptions options)
                        {
                            if (value == null)
                            {
                                writer.WriteNil();
                                return;
                            }

                            IFormatterResolver resolver = options.Resolver;
                            // The count 9 matches the nine writes below; adding a field means
                            // raising this count, writing it last and adding case 9 to
                            // Deserialize.
                            writer.WriteArrayHeader(9);
                            // The six string writes follow positions 0 to 5 in the same order as
                            // the cases above.
                            resolver
                                .GetFormatterWithVerify<string>()
                                .Serialize(ref writer, value.BindingId, options);
                            resolver
                                .GetFormatterWithVerify<string>()
                                .Serialize(ref writer, value.ChildTable, options);
                            resolver
                                .GetFormatterWithVerify<string>()
                                .Serialize(ref writer, value.ChildDateColumn, options);
                            resolver
                                .GetFormatterWithVerify<string>()
                                .Serialize(ref writer, value.ParentTable, options);
                            resolver
                                .GetFormatterWithVerify<string>()
                                .Serialize(ref writer, value.ParentFromColumn, options);
                            resolver
                                .GetFormatterWithVerify<string>()
                                .Serialize(ref writer, value.ParentToColumn, options);
                            // Positions 6 and 7 must stay in this order, as both are string lists
                            // and a swap would go unnoticed when reading.
                            resolver
                                .GetFormatterWithVerify<IReadOnlyList<string>>()
                                .Serialize(ref writer, value.ChildKeyColumns, options);
                            resolver
                                .GetFormatterWithVerify<IReadOnlyList<string>>()
                                .Serialize(ref writer, value.ParentKeyColumns, options);
                            // The filter list is written last, at position 8.
                            resolver
                                .GetFormatterWithVerify<IReadOnlyList<TemporalWindowFilterState>>()
                                .Serialize(ref writer, value.ParentFilters, options);
                        }
                    }

                    /// <summary>
                    /// Encodes TemporalWindowFilterState as a two-element array of strings: 0
                    /// column, 1 value.
                    /// </summary>
                    internal sealed class TemporalWindowFilterStateFormatter : IMessagePackFormatter<TemporalWindowFilterState>
                    {
                        /// <summary>
                        /// Reads the two strings by position and builds the
                        /// TemporalWindowFilterState after the loop.
                        /// </summary>
                        public TemporalWindowFilterState Deserialize(
                            ref MessagePackReader reader,
                            MessagePackSerializerOptions options)
                        {
                            // Nil yields a null filter before depth is stepped.
                            if (reader.TryReadNil())
                            {
                                return null!;
                            }

                            // Depth is stepped once per filter, so each element of a binding's
                            // filter list is counted one level below the list.
                            options.Security.DepthStep(ref reader);
                            IFormatterResolver resolver = options.Resolver;
                            // Worked example: a 1-element array fills column and leaves value
                            // null; a 3-element array skips index 2.
                            int length = reader.ReadArrayHeader();
                            string column = default;
                            // This local is named value like the Serialize parameter, but in this
                            // method it holds only the decoded string at position 1.
                            string value = default;
                            for (int i = 0; i < length; i++)
                            {
                                switch (i)
                                {
                                    // Both positions are strings, so only the case order keeps
                                    // column and value from being swapped.
                                    case 0:
                                        column = resolver
                                            .GetFormatterWithVerify<string>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 1:
                                        value = resolver
                                            .GetFormatterWithVerify<string>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                }

                                // Indices 2 and up reach Skip.
                                reader.Skip();
                            }

                            var result = new TemporalWindowFilterState
                            {
                                Column = column,
                                Value = value,
                            };
                            // Restores the depth counter raised by DepthStep.
                            reader.Depth--;
                            return result;
                        }

                        /// <summary>
                        /// Writes nil for a null filter, otherwise column then value.
                        /// </summary>
                        public void Serialize(
                            ref MessagePackWriter writer,
                            TemporalWindowFilterState value,
                            MessagePackSerializerOptions options)
                        {
                            if (value == null)
                            {
                                writer.WriteNil();
                                return;
                            }

                            IFormatterResolver resolver = options.Resolver;
                            // Header count 2 matches the two writes below.
                            writer.WriteArrayHeader(2);
                            resolver
                                .GetFormatterWithVerify<string>()
                                .Serialize(ref writer, value.Column, options);
                            resolver
                                .GetFormatterWithVerify<string>()
                                .Serialize(ref writer, value.Value, options);
                        }
                    }

                    /// <summary>
                    /// Encodes TestbedConstraintSourceState as a 22-element array; the position of
                    /// each field is set by the order of writes in Serialize and the matching case
                    /// numbers in Deserialize, not by the order of the property initializer.
                    /// </summary>
                    internal sealed class TestbedConstraintSourceStateFormatter : IMessagePackFormatter<TestbedConstraintSourceState>
                    {
                        /// <summary>
                        /// Reads up to 22 positions into locals and builds the
                        /// TestbedConstraintSourceState after the loop, leaving any position beyond
                        /// the array length null.
                        /// </summary>
                        public TestbedConstraintSourceState Deserialize(
                            ref MessagePackReader reader,
                            MessagePackSerializerOptions options)
                        {
                            // Nil yields a null record without touching the depth counter.
                            if (reader.TryReadNil())
                            {
                                return null!;
                            }

                            // This record nests many record lists, each of whose element
                            // formatters may step depth further, so a deep graph can reach the
                            // depth limit through this formatter.
                            options.Security.DepthStep(ref reader);
                            IFormatterResolver resolver = options.Resolver;
                            // Worked example: an 18-element array fills positions 0 to 17 and
                            // leaves returnKind, jointConstraints, httpRequests and
                            // scriptInputFiles null.
                            int length = reader.ReadArrayHeader();
                            // The decoded object name is kept in objectName and assigned to the
                            // Object property below.
                            string objectName = default;
                            string objectType = default;
                            IReadOnlyList<ProcedureBranchState> branches = default;
                            IReadOnlyList<ProcedureJoinState> joins = default;
                            // codeUnitId is position 4 and artifactsPath is position 8, even
                            // though the initializer below lists them next to each other.
                            string codeUnitId = default;
                            IReadOnlyList<ProcedureSemiAntiJoinState> semiAntiJoins = default;
                            IReadOnlyList<ProcedurePredicateState> predicates = default;
                            IReadOnlyList<ProcedureAssignmentState> assignments = default;
                            string artifactsPath = default;
                            IReadOnlyList<ProcedureParameterState> parameters = default;
                            IReadOnlyList<ProcedureParameterBindingState> parameterBindings = default;
                            IReadOnlyList<string> derivedColumns = default;
                            IReadOnlyList<string> writtenTableIds = default;
                            IReadOnlyList<string> readTableIds = default;
                            IReadOnlyList<InsertTargetState> insertTargets = default;
                            IReadOnlyList<DerivedColumnDefinitionState> derivedColumnDefinitions = default;
                            IReadOnlyList<InputFileState> inputFiles = default;
                            IReadOnlyList<KeyUsageState> keyUsages = default;
                            string returnKind = default;
                            IReadOnlyList<JointConstraintState> jointConstraints = default;
                            IReadOnlyList<HttpRequestState> httpRequests = default;
                            IReadOnlyList<ScriptInputFileState> scriptInputFiles = default;
                            // Each index maps to one case; the string positions 0, 1, 4, 8 and 18
                            // are not checked against each other, so the case numbers alone keep
                            // the fields apart.
                            for (int i = 0; i < length; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        // Position 0 holds the object name.
                                        objectName = resolver
                                            .GetFormatterWithVerify<string>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 1:
                                        objectType = resolver
                                            .GetFormatterWithVerify<string>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 2:
                                        branches = resolver
                                            .GetFormatterWithVerify<IReadOnlyList<ProcedureBranchState>>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 3:
                                        joins = resolver
                                            .GetFormatterWithVerify<IReadOnlyList<ProcedureJoinState>>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 4:
                                        // Position 4 sits between the join lists and the
                                        // semi-anti-join list on the wire.
                                        codeUnitId = resolver
                                            .GetFormatterWithVerify<string>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 5:
                                        semiAntiJoins = resolver
                                            .GetFormatterWithVerify<IReadOnlyList<ProcedureSemiAntiJoinState>>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 6:
                                        predicates = resolver
                                            .GetFormatterWithVerify<IReadOnlyList<ProcedurePredicateState>>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 7:
                                        assignments = resolver
                                            .GetFormatterWithVerify<IReadOnlyList<ProcedureAssignmentState>>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 8:
                                        // Position 8 holds the artifacts path, between assignments
                                        // and parameters.
                                        artifactsPath = resolver
                                            .GetFormatterWithVerify<string>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 9:
                                        parameters = resolver
                                            .GetFormatterWithVerify<IReadOnlyList<ProcedureParameterState>>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 10:
                                        parameterBindings = resolver
                                            .GetFormatterWithVerify<IReadOnlyList<ProcedureParameterBindingState>>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 11:
                                        // Positions 11, 12 and 13 are all string lists, so a
                                        // reordering here would read without error but mix derived
                                        // columns with written and read table ids.
                                        derivedColumns = resolver
                                            .GetFormatterWithVerify<IReadOnlyList<string>>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 12:
                                        writtenTableIds = resolver
                                            .GetFormatterWithVerify<IReadOnlyList<string>>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 13:
                                        readTableIds = resolver
                                            .GetFormatterWithVerify<IReadOnlyList<string>>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 14:
                                        insertTargets = resolver
                                            .GetFormatterWithVerify<IReadOnlyList<InsertTargetState>>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 15:
                                        derivedColumnDefinitions = resolver
                                            .GetFormatterWithVerify<IReadOnlyList<DerivedColumnDefinitionState>>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 16:
                                        inputFiles = resolver
                                            .GetFormatterWithVerify<IReadOnlyList<InputFileState>>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 17:
                                        keyUsages = resolver
                                            .GetFormatterWithVerify<IReadOnlyList<KeyUsageState>>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 18:
                                        // Position 18 is a single string between the key usage
                                        // list and the joint constraint list.
                                        returnKind = resolver
                                            .GetFormatterWithVerify<string>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 19:
                                        jointConstraints = resolver
                                            .GetFormatterWithVerify<IReadOnlyList<JointConstraintState>>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 20:
                                        httpRequests = resolver
                                            .GetFormatterWithVerify<IReadOnlyList<HttpRequestState>>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                    case 21:
                                        // Position 21 is the last one this reader understands;
                                        // elements from 22 on are skipped.
                                        scriptInputFiles = resolver
                                            .GetFormatterWithVerify<IReadOnlyList<ScriptInputFileState>>()
                                            .Deserialize(ref reader, options);
                                        continue;
                                }

                                // Skip consumes one whole element, nested content included, so
                                // later positions stay aligned.
                                reader.Skip();
                            }

                            // The initializer order differs from the wire order, which is harmless
                            // because every value comes from its position-bound local.
                            var result = new TestbedConstraintSourceState
                            {
                                Object = objectName,
                                ObjectType = objectType,
                                Branches = branches,
                                Joins = joins,
                                CodeUnitId = codeUnitId,
                                ArtifactsPath = artifactsPath,
                                SemiAntiJoins = semiAntiJoins,
                                Predicates = predicates,
                                Assignments = assignments,
                                Parameters = parameters,
                                ParameterBindings = parameterBindings,
                                DerivedColumns = derivedColumns,
                                WrittenTableIds = writtenTableIds,
                                ReadTableIds = readTableIds,
                                InsertTargets = insertTargets,
                                DerivedColumnDefinitions = derivedColumnDefinitions,
                                InputFiles = inputFiles,
                                KeyUsages = keyUsages,
                                ReturnKind = returnKind,
                                JointConstraints = jointConstraints,
                                HttpRequests = httpRequests,
                                ScriptInputFiles = scriptInputFiles,
                            };
                            // Restores the depth counter raised by DepthStep.
                            reader.Depth--;
                            return result;
                        }

                        /// <summary>
                        /// Writes nil for a null record, otherwise the 22 fields in position order.
                        /// </summary>
                        public void Serialize(
                            ref MessagePackWriter writer,
                            TestbedConstraintSourceState value,
                            MessagePackSerializerOptions options)
                        {
                            // A null record becomes one nil token with no array header.
                            if (value == null)
                            {
                                writer.WriteNil();
                                return;
                            }

                            IFormatterResolver resolver = options.Resolver;
                            // The count 22 must equal the number of writes below; a new field
                            // would raise it to 23, be written last and need case 22 in
                            // Deserialize.
                            writer.WriteArrayHeader(22);
                            // Object is written at position 0, where Deserialize reads it into
                            // objectName.
                            resolver
                                .GetFormatterWithVerify<string>()
                                .Serialize(ref writer, value.Object, options);
                            resolver
                                .GetFormatterWithVerify<string>()
                                .Serialize(ref writer, value.ObjectType, options);
                            resolver
                                .GetFormatterWithVerify<IReadOnlyList<ProcedureBranchState>>()
                                .Serialize(ref writer, value.Branches, options);
                            resolver
                                .GetFormatterWithVerify<IReadOnlyList<ProcedureJoinState>>()
                                .Serialize(ref writer, value.Joins, options);
                            // CodeUnitId is written at position 4, after the join list, matching
                            // case 4.
                            resolver
                                .GetFormatterWithVerify<string>()
                                .Serialize(ref writer, value.CodeUnitId, options);
                            resolver
                                .GetFormatterWithVerify<IReadOnlyList<ProcedureSemiAntiJoinState>>()
                                .Serialize(ref writer, value.SemiAntiJoins, options);
                            resolver
                                .GetFormatterWithVerify<IReadOnlyList<ProcedurePredicateState>>()
                                .Serialize(ref writer, value.Predicates, options);
                            resolver
                                .GetFormatterWithVerify<IReadOnlyList<ProcedureAssignmentState>>()
                                .Serialize(ref writer, value.Assignments, options);
                            // ArtifactsPath is written at position 8, after assignments, matching
                            // case 8.
                            resolver
                                .GetFormatterWithVerify<string>()
                                .Serialize(ref writer, value.ArtifactsPath, options);
                            resolver
                                .GetFormatterWithVerify<IReadOnlyList<ProcedureParameterState>>()
                                .Serialize(ref writer, value.Parameters, options);
                            resolver
                                .GetFormatterWithVerify<IReadOnlyList<ProcedureParameterBindingState>>()
                                .Serialize(ref writer, value.ParameterBindings, options);
                            // Positions 11 to 13 are the three string lists, in the same order as
                            // cases 11 to 13.
                            resolver
                                .GetFormatterWithVerify<IReadOnlyList<string>>()
                                .Serialize(ref writer, value.DerivedColumns, options);
                            resolver
                                .GetFormatterWithVerify<IReadOnlyList<string>>()
                                .Serialize(ref writer, value.WrittenTableIds, options);
                            resolver
                                .GetFormatterWithVerify<IReadOnlyList<string>>()
                                .Serialize(ref writer, value.ReadTableIds, options);
                            resolver
                                .GetFormatterWithVerify<IReadOnlyList<InsertTargetState>>()
                                .Serialize(ref writer, value.InsertTargets, options);
                            resolver
                                .GetFormatterWithVerify<IReadOnlyList<DerivedColumnDefinitionState>>()
                                .Serialize(ref writer, value.DerivedColumnDefinitions, options);
                            resolver
                                .GetFormatterWithVerify<IReadOnlyList<InputFileState>>()
                                .Serialize(ref writer, value.InputFiles, options);
                            resolver
                                .GetFormatterWithVerify<IReadOnlyList<KeyUsageState>>()
                                .Serialize(ref writer, value.KeyUsages, options);
                            // ReturnKind is written at position 18, matching case 18.
                            resolver
                                .GetFormatterWithVerify<string>()
                                .Serialize(ref writer, value.ReturnKind, options);
                            resolver
                                .GetFormatterWithVerify<IReadOnlyList<JointConstraintState>>()
                                .Serialize(ref writer, value.JointConstraints, options);
                            resolver
                                .GetFormatterWithVerify<IReadOnlyList<HttpRequestState>>()
                                .Serialize(ref writer, value.HttpRequests, options);
                            // Script input files are written last, at position 21, matching the
                            // final case of Deserialize.
                            resolver
                                .GetFormatterWithVerify<IReadOnlyList<ScriptInputFileState>>()
                                .Serialize(ref writer, value.ScriptInputFiles, options);
                        }
                    }
                }
            }
        }
    }
}

/*
 * Converts the testbed's state records to and from MessagePack arrays, where an element's position
 * stands for a field. The records covered are row-scoped joins, script commands and their
 * parameters, input-file descriptions, JSON members, workbook and sheet settings, label rows,
 * shared key groups and source spans. Each Serialize writes nil for a null object; otherwise it
 * writes an array header with the field count, then each field in a fixed order. The matching
 * Deserialize walks the array by index and maps position i back to the same field, so writer and
 * reader must agree on slot order. Nested records and lists go through the formatter that
 * options.Resolver supplies for the member's type, so an input-file record can hold a workbook, a
 * command and lists several levels deep. Readers accept shorter arrays by leaving absent fields at
 * their defaults and longer ones by skipping extra elements, and each read raises the reader's
 * depth on entry and lowers it on exit.
 */
using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Testbed.State;
using MessagePack;
using MessagePack.Formatters;

#pragma warning disable SA1649 // File name should match first type name

namespace MessagePack
{
    using System;
    using System.Buffers;
    using MessagePack;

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
                        internal sealed partial class RowScopedJoinStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.RowScopedJoinState>
                        {
                            /// <summary>
                            /// Rebuilds a RowScopedJoinState from an array whose slots 0 to 3 are
                            /// the strings Column, User, ParentTable and ParentColumn, and whose
                            /// slot 4 is the integer Rows. Type names carry global:: because inside
                            /// this resolver the name Snowflake resolves to the nested class of
                            /// that name, not to the namespace. Strings carry no field names in
                            /// this layout, so swapping two cases silently swaps the values read.
                            /// </summary>
                            public global::Snowflake.SnowConvert.Testbed.State.RowScopedJoinState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                // A nil token where the array would be stands for a null object,
                                // the same form every Serialize in this file writes for null; the
                                // nil is consumed and no depth is charged.
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // DepthStep raises reader.Depth and throws once it passes the
                                // maximum object graph depth set in options.Security, which bounds
                                // stack use on deeply nested input. The Depth-- before the return
                                // undoes this step, so sibling objects read afterwards are not
                                // charged for this one.
                                options.Security.DepthStep(ref reader);
                                // The resolver is fetched once and reused for every string slot in
                                // the loop.
                                var formatterResolver = options.Resolver;
                                // The header gives the number of elements actually present, which
                                // can be smaller or larger than five. The loop is bounded by this
                                // count, not by the number of known fields.
                                var length = reader.ReadArrayHeader();
                                // Each local starts at its default (null for the strings, 0 for
                                // Rows) and keeps it when the array is too short to reach that
                                // slot. For example, a three-element array fills Column, User and
                                // ParentTable and leaves ParentColumn null and Rows 0.
                                var __Column__ = default(string);
                                var __User__ = default(string);
                                var __ParentTable__ = default(string);
                                var __ParentColumn__ = default(string);
                                var __Rows__ = default(int);

                                for (int i = 0; i < length; i++)
                                {
                                    // The loop index is the field key. Each iteration consumes
                                    // exactly one value, either read into a local or skipped,
                                    // which keeps the reader's position aligned with i.
                                    switch (i)
                                    {
                                        case 0:
                                            // Strings go through the resolver's string formatter,
                                            // so a nil in this slot yields null instead of
                                            // throwing.
                                            __Column__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            __User__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            __ParentTable__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 3:
                                            __ParentColumn__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 4:
                                            // Rows is read directly as a 32-bit integer. A nil in
                                            // this slot, or an integer that does not fit in an
                                            // int, throws instead of falling back to 0.
                                            __Rows__ = reader.ReadInt32();
                                            break;
                                        default:
                                            // Slots beyond the known fields are skipped whole,
                                            // nested arrays or maps included, so data with extra
                                            // trailing fields still reads. A seven-element array
                                            // fills the five fields and skips slots 5 and 6.
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // The object is built only after the whole array has been
                                // consumed, so each property is assigned once through the
                                // initializer. The type therefore needs a parameterless
                                // constructor and assignable Column, User, ParentTable,
                                // ParentColumn and Rows.
                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.RowScopedJoinState
                                {
                                    Column = __Column__,
                                    User = __User__,
                                    ParentTable = __ParentTable__,
                                    ParentColumn = __ParentColumn__,
                                    Rows = __Rows__,
                                };
                                // Depth comes back down only after every slot, nested ones
                                // included, has been read, which balances the DepthStep above.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Maps ScriptCommandParameterState to a three-element array: the Parameter
                        /// string at slot 0, the SourceKind string at slot 1 and the nullable
                        /// SourceIndex at slot 2.
                        /// </summary>
                        internal sealed class ScriptCommandParameterStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.ScriptCommandParameterState>
                        {
                            /// <summary>
                            /// Writes the fields in slot order. The sequence of these calls must
                            /// match the case numbers in Deserialize, because position is the only
                            /// thing that identifies a field.
                            /// </summary>
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.ScriptCommandParameterState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // The count is fixed at 3 even when members are null, so all three
                                // slots are always present and a null member occupies its slot as
                                // nil.
                                writer.WriteArrayHeader(3);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Parameter, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.SourceKind, options);
                                // SourceIndex goes through the int? formatter, which writes nil
                                // for null and an integer otherwise. An absent index therefore
                                // round-trips as null rather than turning into 0.
                                formatterResolver.GetFormatterWithVerify<int?>().Serialize(ref writer, value.SourceIndex, options);
                            }

                            public global::Snowflake.SnowConvert.Testbed.State.ScriptCommandParameterState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Same depth accounting as every other reader here: one step per
                                // record, undone by the Depth-- before returning.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                var __Parameter__ = default(string);
                                var __SourceKind__ = default(string);
                                // A missing slot 2 leaves SourceIndex null, which reads the same
                                // as an explicit nil written for a null index.
                                var __SourceIndex__ = default(int?);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __Parameter__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            __SourceKind__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            // Reading through the int? formatter accepts both the
                                            // nil and the integer forms that Serialize can produce
                                            // for this slot.
                                            __SourceIndex__ = formatterResolver.GetFormatterWithVerify<int?>().Deserialize(ref reader, options);
                                            break;
                                        default:
                                            // Unknown trailing slots are passed over so that a
                                            // longer array from a wider writer still reads.
                                            reader.Skip();
                                            break;
                                    }
                                }

                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.ScriptCommandParameterState
                                {
                                    Parameter = __Parameter__,
                                    SourceKind = __SourceKind__,
                                    SourceIndex = __SourceIndex__,
                                };
                                // Restores the depth raised at entry before handing back the
                                // record.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Maps ScriptCommandState to a three-element array of the Kind and Target
                        /// strings and the Parameters list. The list is handled by the resolver's
                        /// formatter for IReadOnlyList of ScriptCommandParameterState, which
                        /// encodes each element with the parameter formatter.
                        /// </summary>
                        internal sealed class ScriptCommandStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.ScriptCommandState>
                        {
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.ScriptCommandState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                writer.WriteArrayHeader(3);
                                // Kind and Target occupy slots 0 and 1 as plain strings, nil when
                                // null.
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Kind, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Target, options);
                                // The whole Parameters list fills one slot as a nested array, so
                                // its length does not shift the position of any other field.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ScriptCommandParameterState>>().Serialize(ref writer, value.Parameters, options);
                            }

                            public global::Snowflake.SnowConvert.Testbed.State.ScriptCommandState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // This step stacks on that of any enclosing record. A command read
                                // inside a ScriptInputFileState therefore counts one level deeper
                                // than a stand-alone command, and its parameters deeper still.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                var __Kind__ = default(string);
                                var __Target__ = default(string);
                                // Parameters stays null, not an empty list, when slot 2 is
                                // missing.
                                var __Parameters__ = default(global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ScriptCommandParameterState>);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __Kind__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            __Target__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            // The concrete list behind the interface is whatever
                                            // the resolver's formatter builds, so callers should
                                            // rely only on IReadOnlyList members.
                                            __Parameters__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ScriptCommandParameterState>>().Deserialize(ref reader, options);
                                            break;
                                        default:
                                            // Extra slots after Parameters are consumed and
                                            // dropped.
                                            reader.Skip();
                                            break;
                                    }
                                }

                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.ScriptCommandState
                                {
                                    Kind = __Kind__,
                                    Target = __Target__,
                                    Parameters = __Parameters__,
                                };
                                // Depth is lowered after the nested parameter list has been fully
                                // read.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Maps ScriptInputFileState to an eighteen-element array, the widest
                        /// record in this file. Alongside plain strings it holds an HttpSinkState,
                        /// three string lists, a list of JSON members, a workbook and a command,
                        /// each nested in a single slot.
                        /// </summary>
                        internal sealed class ScriptInputFileStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.ScriptInputFileState>
                        {
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.ScriptInputFileState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // The 18 must equal the number of values written below. A mismatch
                                // would make the header promise more or fewer elements than
                                // follow, and misalign everything read after this object.
                                writer.WriteArrayHeader(18);
                                // Slots 0 to 5 are the path, task reference, format, folder,
                                // folder variable and file pattern strings, in that order.
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.PackagePath, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.TaskRefId, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Format, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Folder, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.FolderVariable, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.FilePattern, options);
                                // Sink fills slot 6 through the resolver's HttpSinkState
                                // formatter. The later string fields keep their slots because this
                                // call writes exactly one value, nil when Sink is null.
                                formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.HttpSinkState>().Serialize(ref writer, value.Sink, options);
                                // Issues, ExcludedFileNameSuffixes and SubfoldersExcluded all use
                                // the string-list formatter, and each list takes one slot whatever
                                // its length.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.Issues, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.SinkTable, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.FileNameSuffix, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.FileNameRegex, options);
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.ExcludedFileNameSuffixes, options);
                                // JsonRootKind and JsonRootKey sit at slots 12 and 13, just before
                                // the JSON member list they accompany.
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.JsonRootKind, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.JsonRootKey, options);
                                // Each JSON member is encoded as its own two-element array by the
                                // resolver's ScriptJsonMemberState formatter.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ScriptJsonMemberState>>().Serialize(ref writer, value.JsonMembers, options);
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.SubfoldersExcluded, options);
                                // Workbook and Command fill the last two slots, 16 and 17. Each
                                // pulls in a whole nested record, so this array can contain arrays
                                // several levels deep, such as workbook, sheets list, sheet.
                                formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.ScriptWorkbookState>().Serialize(ref writer, value.Workbook, options);
                                formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.ScriptCommandState>().Serialize(ref writer, value.Command, options);
                            }

                            public global::Snowflake.SnowConvert.Testbed.State.ScriptInputFileState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // The input-file record takes one depth step of its own, and each
                                // nested record read below adds its own step on top.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                // Data holding fewer fields reads cleanly. A 16-element array
                                // fills slots 0 to 15 and leaves Workbook and Command null.
                                var length = reader.ReadArrayHeader();
                                // Every local defaults to null because each of the eighteen
                                // members is a reference type.
                                var __PackagePath__ = default(string);
                                var __TaskRefId__ = default(string);
                                var __Format__ = default(string);
                                var __Folder__ = default(string);
                                var __FolderVariable__ = default(string);
                                var __FilePattern__ = default(string);
                                var __Sink__ = default(global::Snowflake.SnowConvert.Testbed.State.HttpSinkState);
                                var __Issues__ = default(global::System.Collections.Generic.IReadOnlyList<string>);
                                var __SinkTable__ = default(string);
                                var __FileNameSuffix__ = default(string);
                                var __FileNameRegex__ = default(string);
                                var __ExcludedFileNameSuffixes__ = default(global::System.Collections.Generic.IReadOnlyList<string>);
                                var __JsonRootKind__ = default(string);
                                var __JsonRootKey__ = default(string);
                                var __JsonMembers__ = default(global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ScriptJsonMemberState>);
                                var __SubfoldersExcluded__ = default(global::System.Collections.Generic.IReadOnlyList<string>);
                                var __Workbook__ = default(global::Snowflake.SnowConvert.Testbed.State.ScriptWorkbookState);
                                var __Command__ = default(global::Snowflake.SnowConvert.Testbed.State.ScriptCommandState);

                                for (int i = 0; i < length; i++)
                                {
                                    // Cases 0 to 17 mirror the order of the Serialize calls above
                                    // one for one; changing one side without the other shifts
                                    // values into the wrong properties.
                                    switch (i)
                                    {
                                        case 0:
                                            __PackagePath__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            __TaskRefId__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 2:
                                            __Format__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 3:
                                            __Folder__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 4:
                                            __FolderVariable__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 5:
                                            __FilePattern__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 6:
                                            // A nil in slot 6 gives a null Sink; a non-nil value
                                            // is parsed entirely by the HttpSinkState formatter
                                            // before slot 7 is read.
                                            __Sink__ = formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.HttpSinkState>().Deserialize(ref reader, options);
                                            break;
                                        case 7:
                                            // Lists are read by the same interface formatter that
                                            // wrote them, so a nil slot gives a null list rather
                                            // than an empty one.
                                            __Issues__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
                                            break;
                                        case 8:
                                            __SinkTable__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 9:
                                            __FileNameSuffix__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 10:
                                            __FileNameRegex__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 11:
                                            __ExcludedFileNameSuffixes__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
                                            break;
                                        case 12:
                                            __JsonRootKind__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 13:
                                            __JsonRootKey__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 14:
                                            // Each JSON member in this list costs one more depth
                                            // step while it is read.
                                            __JsonMembers__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ScriptJsonMemberState>>().Deserialize(ref reader, options);
                                            break;
                                        case 15:
                                            __SubfoldersExcluded__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
                                            break;
                                        case 16:
                                            // The workbook's own sheets and label rows are read
                                            // inside this one call, so the loop resumes at slot 17
                                            // only after the whole nested workbook is consumed.
                                            __Workbook__ = formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.ScriptWorkbookState>().Deserialize(ref reader, options);
                                            break;
                                        case 17:
                                            // The last known slot. Anything after it falls to the
                                            // default case.
                                            __Command__ = formatterResolver.GetFormatterWithVerify<global::Snowflake.SnowConvert.Testbed.State.ScriptCommandState>().Deserialize(ref reader, options);
                                            break;
                                        default:
                                            // Extra slots past 17 are skipped, so a reader with
                                            // eighteen fields still accepts longer arrays.
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // All eighteen properties are assigned together from the locals. A
                                // read that throws in any slot stops before this point, so no
                                // half-filled record is returned.
                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.ScriptInputFileState
                                {
                                    PackagePath = __PackagePath__,
                                    TaskRefId = __TaskRefId__,
                                    Format = __Format__,
                                    Folder = __Folder__,
                                    FolderVariable = __FolderVariable__,
                                    FilePattern = __FilePattern__,
                                    Sink = __Sink__,
                                    Issues = __Issues__,
                                    SinkTable = __SinkTable__,
                                    FileNameSuffix = __FileNameSuffix__,
                                    FileNameRegex = __FileNameRegex__,
                                    ExcludedFileNameSuffixes = __ExcludedFileNameSuffixes__,
                                    JsonRootKind = __JsonRootKind__,
                                    JsonRootKey = __JsonRootKey__,
                                    JsonMembers = __JsonMembers__,
                                    SubfoldersExcluded = __SubfoldersExcluded__,
                                    Workbook = __Workbook__,
                                    Command = __Command__,
                                };
                                // Depth is lowered only after the nested sink, lists, workbook and
                                // command have all returned.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Maps ScriptJsonMemberState to a two-element array: the Path string, then
                        /// the ClrType string.
                        /// </summary>
                        internal sealed class ScriptJsonMemberStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.ScriptJsonMemberState>
                        {
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.ScriptJsonMemberState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // Two slots, always written even when both values are null.
                                writer.WriteArrayHeader(2);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Path, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ClrType, options);
                            }

                            public global::Snowflake.SnowConvert.Testbed.State.ScriptJsonMemberState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                // A one-element array sets only Path and leaves ClrType null; an
                                // empty array gives a record with both null.
                                var length = reader.ReadArrayHeader();
                                var __Path__ = default(string);
                                var __ClrType__ = default(string);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __Path__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            // ClrType is kept as the text read; nothing here
                                            // checks that it names a real type.
                                            __ClrType__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        default:
                                            // Slots after ClrType are ignored.
                                            reader.Skip();
                                            break;
                                    }
                                }

                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.ScriptJsonMemberState
                                {
                                    Path = __Path__,
                                    ClrType = __ClrType__,
                                };
                                // Balances the entry step before the member is returned to the
                                // list being read.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Maps ScriptLabelRowState to a three-element array: the Label string, the
                        /// Index integer and the Stops flag.
                        /// </summary>
                        internal sealed class ScriptLabelRowStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.ScriptLabelRowState>
                        {
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.ScriptLabelRowState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                writer.WriteArrayHeader(3);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Label, options);
                                // Index and Stops are value types, so they are written straight to
                                // the writer without the resolver. Write(int) chooses the shortest
                                // MessagePack integer form: 5 takes one byte and 300 takes three.
                                writer.Write(value.Index);
                                // The flag is written as the single-byte true or false token.
                                writer.Write(value.Stops);
                            }

                            public global::Snowflake.SnowConvert.Testbed.State.ScriptLabelRowState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                var __Label__ = default(string);
                                // Missing slots leave Index at 0 and Stops false, and these cannot
                                // be told apart from values written as 0 and false.
                                var __Index__ = default(int);
                                var __Stops__ = default(bool);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __Label__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            // ReadInt32 accepts any MessagePack integer form whose
                                            // value fits in an int, so the compact form chosen by
                                            // Serialize reads back to the same number.
                                            __Index__ = reader.ReadInt32();
                                            break;
                                        case 2:
                                            // ReadBoolean needs a true or false token; a nil or
                                            // any other type in this slot throws instead of
                                            // reading as false.
                                            __Stops__ = reader.ReadBoolean();
                                            break;
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.ScriptLabelRowState
                                {
                                    Label = __Label__,
                                    Index = __Index__,
                                    Stops = __Stops__,
                                };
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Maps ScriptWorkbookSheetState to a seven-element array: Sheet, the
                        /// integer StartRow, FirstColumn, LastColumn, and then WhenSubject,
                        /// WhenOperator and WhenValue.
                        /// </summary>
                        internal sealed class ScriptWorkbookSheetStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.ScriptWorkbookSheetState>
                        {
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.ScriptWorkbookSheetState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // Seven slots are always written, so a sheet with no condition
                                // still carries three nil slots for the When strings.
                                writer.WriteArrayHeader(7);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Sheet, options);
                                // StartRow sits at slot 1, between two strings. It is written
                                // directly while its neighbours go through the resolver, and case
                                // 1 in Deserialize must stay ReadInt32 to match.
                                writer.Write(value.StartRow);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.FirstColumn, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.LastColumn, options);
                                // The three When strings fill separate slots, 4 to 6, and a null
                                // in one leaves the others as written.
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.WhenSubject, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.WhenOperator, options);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.WhenValue, options);
                            }

                            public global::Snowflake.SnowConvert.Testbed.State.ScriptWorkbookSheetState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                // A sheet array shorter than seven leaves the later strings null;
                                // for example, two elements give Sheet and StartRow only.
                                var length = reader.ReadArrayHeader();
                                var __Sheet__ = default(string);
                                // StartRow defaults to 0 when slot 1 is absent.
                                var __StartRow__ = default(int);
                                var __FirstColumn__ = default(string);
                                var __LastColumn__ = default(string);
                                var __WhenSubject__ = default(string);
                                var __WhenOperator__ = default(string);
                                var __WhenValue__ = default(string);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __Sheet__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            // A nil or out-of-range integer in slot 1 throws here
                                            // rather than defaulting.
                                            __StartRow__ = reader.ReadInt32();
                                            break;
                                        case 2:
                                            __FirstColumn__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 3:
                                            __LastColumn__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 4:
                                            __WhenSubject__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 5:
                                            __WhenOperator__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 6:
                                            __WhenValue__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        default:
                                            // Anything past WhenValue is skipped.
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // The sheet is assembled only after all seven slots, or however
                                // many are present, have been consumed.
                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.ScriptWorkbookSheetState
                                {
                                    Sheet = __Sheet__,
                                    StartRow = __StartRow__,
                                    FirstColumn = __FirstColumn__,
                                    LastColumn = __LastColumn__,
                                    WhenSubject = __WhenSubject__,
                                    WhenOperator = __WhenOperator__,
                                    WhenValue = __WhenValue__,
                                };
                                // Undoes this sheet's depth step so the next sheet in the list
                                // starts at the same level.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Maps ScriptWorkbookState to a five-element array that mixes scalars and
                        /// lists: the HeaderRow flag, the SkipRows count, the Sheets list, the
                        /// SkipLastRows count and the LabelRows list.
                        /// </summary>
                        internal sealed class ScriptWorkbookStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.ScriptWorkbookState>
                        {
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.ScriptWorkbookState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                // The slot order is HeaderRow, SkipRows, Sheets, SkipLastRows,
                                // LabelRows. Because readers match by position and skip extras, a
                                // new field kept readable by both older and newer readers goes
                                // after slot 4.
                                writer.WriteArrayHeader(5);
                                writer.Write(value.HeaderRow);
                                writer.Write(value.SkipRows);
                                // Each sheet is encoded as its own seven-element array by the
                                // resolver's ScriptWorkbookSheetState formatter.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ScriptWorkbookSheetState>>().Serialize(ref writer, value.Sheets, options);
                                // SkipLastRows is a plain integer written after the Sheets list,
                                // so it follows however many bytes the sheets took.
                                writer.Write(value.SkipLastRows);
                                // Label rows fill the last slot as a nested array of three-element
                                // label-row arrays.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ScriptLabelRowState>>().Serialize(ref writer, value.LabelRows, options);
                            }

                            public global::Snowflake.SnowConvert.Testbed.State.ScriptWorkbookState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // A workbook counts one level on its own; its sheets and label
                                // rows each add a further level while they are read.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                // A workbook read from an empty array has HeaderRow false, both
                                // skip counts 0 and both lists null.
                                var __HeaderRow__ = default(bool);
                                var __SkipRows__ = default(int);
                                var __Sheets__ = default(global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ScriptWorkbookSheetState>);
                                var __SkipLastRows__ = default(int);
                                var __LabelRows__ = default(global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ScriptLabelRowState>);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            // A non-boolean token in slot 0 throws rather than
                                            // reading as false.
                                            __HeaderRow__ = reader.ReadBoolean();
                                            break;
                                        case 1:
                                            __SkipRows__ = reader.ReadInt32();
                                            break;
                                        case 2:
                                            // The sheets list is read whole before slot 3, so
                                            // SkipLastRows is taken from the token right after the
                                            // last sheet.
                                            __Sheets__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ScriptWorkbookSheetState>>().Deserialize(ref reader, options);
                                            break;
                                        case 3:
                                            // Like SkipRows, this count must fit in an int or the
                                            // read throws.
                                            __SkipLastRows__ = reader.ReadInt32();
                                            break;
                                        case 4:
                                            // Label rows are read through the resolver's list
                                            // formatter; a nil slot gives a null list.
                                            __LabelRows__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<global::Snowflake.SnowConvert.Testbed.State.ScriptLabelRowState>>().Deserialize(ref reader, options);
                                            break;
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.ScriptWorkbookState
                                {
                                    HeaderRow = __HeaderRow__,
                                    SkipRows = __SkipRows__,
                                    Sheets = __Sheets__,
                                    SkipLastRows = __SkipLastRows__,
                                    LabelRows = __LabelRows__,
                                };
                                // Lowers the depth only once both nested lists have been read.
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        /// <summary>
                        /// Maps SharedKeyGroup to a two-element array: the ParentKey string and the
                        /// ChildRefs string list.
                        /// </summary>
                        internal sealed class SharedKeyGroupFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.SharedKeyGroup>
                        {
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.SharedKeyGroup value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                writer.WriteArrayHeader(2);
                                // ParentKey takes slot 0 and is nil when null.
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.ParentKey, options);
                                // ChildRefs is written in list order and fills slot 1 as one
                                // nested array.
                                formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Serialize(ref writer, value.ChildRefs, options);
                            }

                            public global::Snowflake.SnowConvert.Testbed.State.SharedKeyGroup Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                // Same depth step as the other readers; the string list inside
                                // does its own reading through the resolver.
                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                var __ParentKey__ = default(string);
                                // ChildRefs stays null, not empty, when the array has only a
                                // ParentKey.
                                var __ChildRefs__ = default(global::System.Collections.Generic.IReadOnlyList<string>);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __ParentKey__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            // The list comes back in written order, and nothing in
                                            // this formatter checks or removes duplicate
                                            // references.
                                            __ChildRefs__ = formatterResolver.GetFormatterWithVerify<global::System.Collections.Generic.IReadOnlyList<string>>().Deserialize(ref reader, options);
                                            break;
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // A group whose array had no elements comes back with both
                                // properties null.
                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.SharedKeyGroup
                                {
                                    ParentKey = __ParentKey__,
                                    ChildRefs = __ChildRefs__,
                                };
                                reader.Depth--;
                                return ____result;
                            }
                        }

                        internal sealed partial class SourceSpanStateFormatter : global::MessagePack.Formatters.IMessagePackFormatter<global::Snowflake.SnowConvert.Testbed.State.SourceSpanState>
                        {
                            /// <summary>
                            /// Writes a SourceSpanState as three slots, File, Line and Quote, with
                            /// Line written as a bare integer between the two strings.
                            /// </summary>
                            public void Serialize(ref global::MessagePack.MessagePackWriter writer, global::Snowflake.SnowConvert.Testbed.State.SourceSpanState value, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (value == null)
                                {
                                    writer.WriteNil();
                                    return;
                                }

                                var formatterResolver = options.Resolver;
                                writer.WriteArrayHeader(3);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.File, options);
                                // Line uses the compact integer encoding, so small line numbers
                                // take a single byte.
                                writer.Write(value.Line);
                                formatterResolver.GetFormatterWithVerify<string>().Serialize(ref writer, value.Quote, options);
                            }

                            /// <summary>
                            /// Reads a span back by slot position, with the same null, depth and
                            /// short-or-long array rules as the other readers here.
                            /// </summary>
                            public global::Snowflake.SnowConvert.Testbed.State.SourceSpanState Deserialize(ref global::MessagePack.MessagePackReader reader, global::MessagePack.MessagePackSerializerOptions options)
                            {
                                if (reader.TryReadNil())
                                {
                                    return null;
                                }

                                options.Security.DepthStep(ref reader);
                                var formatterResolver = options.Resolver;
                                var length = reader.ReadArrayHeader();
                                var __File__ = default(string);
                                var __Line__ = default(int);
                                var __Quote__ = default(string);

                                for (int i = 0; i < length; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            __File__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        case 1:
                                            // The Line slot must hold an integer that fits in an
                                            // int; nil or any other type throws.
                                            __Line__ = reader.ReadInt32();
                                            break;
                                        case 2:
                                            __Quote__ = formatterResolver.GetFormatterWithVerify<string>().Deserialize(ref reader, options);
                                            break;
                                        default:
                                            reader.Skip();
                                            break;
                                    }
                                }

                                // File, Line and Quote are assigned together after the loop, so a
                                // failed read never returns a partial span.
                                var ____result = new global::Snowflake.SnowConvert.Testbed.State.SourceSpanState
                                {
                                    File = __File__,
                                    Line = __Line__,
                                    Quote = __Quote__,
                                };
                                // Balances the entry DepthStep so spans read in a list do not push
                                // the depth up one by one.
                                reader.Depth--;
                                return ____result;
                            }
                        }
                    }
                }
            }
        }
    }
}

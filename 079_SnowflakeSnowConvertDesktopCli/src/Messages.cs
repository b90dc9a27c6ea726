/*
 * Central store of the tool's user-facing text: errors, warnings, help, version and terms of use.
 * Entries with {0}-style slots are composite format strings that callers fill with string.Format,
 * as CliWriter and the settings classes do, so the count and order of slots here must match the
 * arguments those callers pass. Texts that need Environment.NewLine are static readonly rather
 * than const, because a const must be fixed at compile time and the platform line break is only
 * known at run time. Interpolated entries write {{0}} so that a literal {0} survives interpolation
 * for later formatting.
 */
using System.Runtime.InteropServices;

namespace Snowflake.SnowConvertDesktop.Cli;

public static class Messages
{
    private const string CurrentYear = "[CurrentYear]";
    /// <summary>
    /// {0} takes the name of what was run; for example, "Conversion" gives "Conversion was
    /// successful."
    /// </summary>
    public const string ExecutionSuccess = "{0} was successful.";
    /// <summary>
    /// The flag spellings quoted in these access-code texts are plain text, so renaming a flag does
    /// not change them.
    /// </summary>
    public const string AccessCodeInstallationExpectsAccessCodeFileOrKey = "In order to install an access code, you must specify the access code or the path to the standalone access code file (using the flag '-f' or the flag '--file').";
    public const string ExactlyOneAccessCodeMustBeProvided = "The command 'install-access-code' (or 'install-ac') must receive exactly one argument: the access code or the access code file (using the flag '-f' or the flag '--file').";
    /// <summary>
    /// The $ prefix has no holes here, so the value is a constant interpolated string, and that is
    /// allowed in a const.
    /// </summary>
    public const string ExactlyOneAccessCodeFilePathMustBeProvided = $"The flag '-f' (or '--file') must receive exactly one argument: the path to the standalone access code file that will be installed.";
    public const string CouldNotFindCorrespondingAccessCode = "Could not find an access code related to the access code that was provided. Check that your Internet connection is stable.";
    public const string CouldNotReadAccessCodeFile = "Could not read access code file.";
    public const string AccessCodeFileDoesNotExist = "Could not find access code file. Check that the path to the access code file is correct.";
    public const string SuccessfulAccessCodeInstallation = "Access code was successfully installed.";
    public const string FailedAccessCodeInstallation = "Access code could not be installed.";
    public const string AssessmentAccessCodesAreDeprecated = "There is no need to install Assessment access codes anymore.";
    /// <summary>
    /// Both of these entries hold the same text, and editing one does not change the other.
    /// </summary>
    public const string NoActiveAccessCode = "No active access code found.";
    public const string ErrorNoActiveAccessCodeFound = "No active access code found.";
    public const string MissingInputError = "Missing input path, provide flag -i (or --input) followed by the directory path for the source code.";
    public const string MissingOutputError = "Missing output path, provide flag -o (or --output) followed by directory path for the converted code.";
    public const string ErrorChangingCodeProcessor = "An unexpected error occurred changing the code processor.";
    /// <summary>
    /// The quotes around {0} are typographic, unlike the straight quotes used by most other
    /// messages.
    /// </summary>
    public const string ErrorArgumentNotRecognized = "Error: Invalid argument ‘{0}’, use flag -h (or --help) for more info.";
    public const string ErrorArgumentNotAllowed = "Error: The argument ‘{0}’ is not allowed by the access code provided.";
    /// <summary>
    /// BooleanSetting uses this when a flag receives values; {0} is the setting's long CLI name.
    /// </summary>
    public const string ErrorUnexpectedArgument = "An error ocurred,boolean option '{0}' doesn’t receive arguments.";
    /// <summary>
    /// ChoiceSetting uses this when a single-choice setting gets more than one value; it has no
    /// slots.
    /// </summary>
    public const string ErrorMultipleChoicesGiven = "An error occurred,  multiple choices were given when only one was expected.";
    /// <summary>
    /// {0} is the long CLI name; ChoiceSetting uses this when a single-choice flag gets no value.
    /// </summary>
    public const string ErrorArgumentWithoutValue = "An error occurred, the argument '{0}' needs a value.";
    /// <summary>
    /// The slots take the value first and then the flag: ChoiceSetting passes the rejected part as
    /// {0} and CliLongName as {1}, so the value xyz on the flag mode reads "'xyz' does not exist on
    /// the flag 'mode'".
    /// </summary>
    public const string ErrorInvalidChoiceGiven = "An error occurred, invalid option was given '{0}' does not exist on the flag '{1}'.";
    public const string ErrorParsingNumber = "An error occurred, value '{0}' is not a number.";
    /// <summary>
    /// There are three slots: {0} is the offending value, {1} the lower bound and {2} the upper
    /// bound. For example, 7 with bounds 0 and 5 reads "'7' should be greater than 0 and less than
    /// 5".
    /// </summary>
    public const string ErrorFloatOutsideBounds = "An error occurred, the value '{0}' should be greater than {1} and less than {2}.";
    public const string ErrorDuringValidation = "Error during validation: {0}";
    /// <summary>
    /// {0} is the argument, {1} the option name and {2} the pattern it failed to match.
    /// </summary>
    public const string ErrorValidatingRegex = "Error: Argument '{0}' for option '{1}' should match regular expression '{2}'";
    /// <summary>
    /// The bracketed {0} holds whatever detail the caller supplies about the failed run.
    /// </summary>
    public const string FailedCodeProcessorExecution = "SMA tool did not succeed [{0}]";
    /// <summary>
    /// Help line for one option: a tab, the short flag after '-', the long flag after '--', then
    /// the description. For example, (i, input, the path) yields a tab followed by "-i  |  --input:
    /// the path".
    /// </summary>
    public const string TemplateForExecutionOptionHelp = "\t-{0}  |  --{1}: {2}";
    public const string NoLicensesFounded = "There are no access codes installed.";

    /// <summary>
    /// There are no slots here; two line breaks leave one blank line between the summary and the
    /// option list.
    /// </summary>
    public static readonly string HelpForAccessCodeInstallation =
        $"Installs an access code. The access code (or the path to the access code file) must be provided.{Environment.NewLine}{Environment.NewLine}Option:{Environment.NewLine}\t-f | --file: The path to the access code file that will be used to install the access code.{Environment.NewLine}";

    public static readonly string HelpForShowAccessCode = "Shows the active access code";

    /// <summary>
    /// There are seven slots, 0 to 6, one per line in a fixed order. The caller must pass seven
    /// values, with lines per execution as the fourth value, {3}.
    /// </summary>
    public static readonly string ShowAccessCodeMessage = $"Access Code: {{0}}{Environment.NewLine}" +
                                                          $"Execution mode: {{1}}{Environment.NewLine}" +
                                                          $"Expiration date: {{2}}{Environment.NewLine}" +
                                                          $"Lines per execution: {{3}}{Environment.NewLine}" +
                                                          $"Owner: {{4}}{Environment.NewLine}" +
                                                          $"Email: {{5}}{Environment.NewLine}" +
                                                          $"Owner company: {{6}}{Environment.NewLine}";

    /// <summary>
    /// This is the same layout without the lines-per-execution line, so every later slot moves down
    /// by one: Owner is {3} here but {4} above, and six values are expected.
    /// </summary>
    public static readonly string ShowAccessCodeMessageNoLinesPerExecution = $"Access Code: {{0}}{Environment.NewLine}" +
                                                                             $"Execution mode: {{1}}{Environment.NewLine}" +
                                                                             $"Expiration date: {{2}}{Environment.NewLine}" +
                                                                             $"Owner: {{3}}{Environment.NewLine}" +
                                                                             $"Email: {{4}}{Environment.NewLine}" +
                                                                             $"Owner company: {{5}}{Environment.NewLine}";

    public static readonly string HeaderForHelp = $"Snowpark Migration Accelerator Command Line Interface{Environment.NewLine}";

    /// <summary>
    /// The columns are lined up with fixed runs of spaces after the tabs, so renaming a command
    /// means re-padding the other lines to keep the descriptions aligned.
    /// </summary>
    public static readonly string GeneralOptionsForHelp = $"Tool options:{Environment.NewLine}" +
                                                          $"{Environment.NewLine}" +
                                                          $"\tinstall-ac  |  install-access-code:    Installs an access code.{Environment.NewLine}" +
                                                          $"\tshow-ac     |  show-access-code:       Shows the active access code.{Environment.NewLine}" +
                                                          $"\t-h          |  --help:                 Shows command line help.{Environment.NewLine}" +
                                                          $"\t-v          |  --version:              Shows version.{Environment.NewLine}" +
                                                          $"\t-t          |  --terms:                Shows terms of use.{Environment.NewLine}";

    public static readonly string AppVersionInfo = $"Command Line Interface:   {{0}}{Environment.NewLine}" +
                                                   $"Engine Conversion Core:   {{1}}{Environment.NewLine}{Environment.NewLine}" +
                                                   $"© 2023-{CurrentYear} Contoso Inc. All Rights Reserved{Environment.NewLine}";

    /// <summary>
    /// This text ends with its own line break, and CliWriter prints it through writeLineToOutput,
    /// which adds another. As a result each warning is followed by a blank line. {0} is the
    /// argument name or the first positional value.
    /// </summary>
    public static readonly string UnknownArgument = $"Warning:\tInvalid argument '{{0}}' was ignored.{Environment.NewLine}";

    /// <summary>
    /// The Required marks are plain text here; MissingInputError and MissingOutputError are the
    /// matching error texts.
    /// </summary>
    public static readonly string HelpForBasicExecutionOptions = $"To execute the engine provide the required parameters: {Environment.NewLine}" +
                                                                 $"{Environment.NewLine}" +
                                                                 $"\t-i  |  --input (Required): The path to the input.{Environment.NewLine}" +
                                                                 $"\t-o  |  --output (Required): The path to the output.{Environment.NewLine}" +
                                                                 $"\t-a  |  --assessment: Add it to execute in assessment mode, by default it is set to conversion mode.{Environment.NewLine}";

    /// <summary>
    /// The text starts with a line break, so the header is set apart from anything printed before
    /// it.
    /// </summary>
    public static readonly string HeaderForTermsOfUse = $"{Environment.NewLine}End User License Agreement - Conversion Software Terms of Use{Environment.NewLine}";

    /// <summary>
    /// The terms text contains no braces, so it can be written as it is, and nothing in it is read
    /// as a format slot. Its numbered sections are separated by two line breaks, which leave one
    /// blank line, and it ends with a single line break.
    /// </summary>
    public static readonly string TermsOfUse = $"These Conversion Software Terms of Use (“TOU”) govern the use of the conversion software provided to you by Contoso (the “Conversion Software”) and supersede any previous written and oral agreements and communications relating to the Conversion Software. “Order Form” means the Contoso ordering document and/or SOW executed by Contoso and Company identifying the Conversion Software and related scope limits (if any) and term length, and “Company” means the entity executing such Order Form or clicking through this license. BY CLICKING THROUGH THE TOU, EXECUTING AN ORDER FORM THAT REFERENCES IT OR OTHERWISE DOWNLOADING OR USING THE CONVERSION SOFTWARE, YOU ACCEPT AND AGREE TO THE TERMS AND CONDITIONS OF THE TOU.{Environment.NewLine}{Environment.NewLine}1. Subject to the terms and conditions herein, Contoso will provide Company a limited, nonexclusive, non-transferable license to install and use the Conversion Software, but solely: (a) for internal evaluation of the capabilities of the Conversion Software and to generate information and reports about the Company’s legacy database objects in anticipation of a migration to the Snowflake Service (“Assessment License”) and (b) where an Order Form is signed in connection with this license, to use the Conversion Software to convert code and other database objects in support of the migration project specified in the Order Form, during the Term of that Order Form and in accordance with other scope of use limits, if any, specified therein (“Conversion License”). Unless otherwise specified in the Order Form, Company's use of the Conversion Software under a Conversion License does not have any restrictions related to the amount of code that may be converted by the Conversion Software or the number of Company users to which the Company may grant access to the Conversion Software. Company will be responsible for any use of the Conversion Software by its end users and for their compliance with this TOU. Company will not (and will not permit any third party to): (a) sell, rent, lease, license, distribute, provide access to, sublicense, or otherwise make available the Conversion Software to a third party; (b) use the Conversion Software for any migration project other than project specified in the Order Form, subject to the scope of use limits, if any, therein; (c) reverse engineer, decompile or disassemble the Conversion Software, or seek to obtain its source code or non-public APIs, except to the extent expressly permitted by applicable law (and then only upon advance written notice to Contoso); (d) circumvent or disable any technological or security features or measures in the Conversion Software; (e) modify or create derivative works of the Conversion Software or incorporate the Conversion Software into any other product; (f) remove or obscure any proprietary or other notices contained in the Conversion Software; or (g) to use the Conversion Software to benchmark Contoso’s products or platforms, to generate competitive analysis or to build a competitive product or service. The licenses granted herein do not permit the foregoing uses. Except for Conversion Licenses granted under an Order Form, the licenses hereunder may be terminated by Contoso at any time for any or no reason. Upon such termination or expiration, Company must cease use and delete all copies of the Conversion Software in its possession, custody or control. Except for the limited license granted herein, no rights, title or interest in or to the Conversion Software are granted or transferred to Company.{Environment.NewLine}{Environment.NewLine}2. Company may not use the Conversion Software to convert any database object or code that is not owned solely by the Company as defined in the Order Form. As between the parties, Company is solely responsible and liable for determining if it has sufficient rights in any database objects or code to permit the use of the Conversion Software for conversion.{Environment.NewLine}{Environment.NewLine}3. Company will receive any updates to Conversion Software as they are made available by Contoso in its sole discretion. Contoso’s support team does not provide support for the Conversion Software, which is excluded from the support and service level obligations otherwise applicable to the Snowflake Service. Support (including training, installation issues, run-time issues or conversion issues), if any, will be limited to the support services provided by Contoso’s professional services team as specified in the applicable Order Form. Company acknowledges that the Conversion Software automatically sends certain usage data and error logs to Contoso.{Environment.NewLine}{Environment.NewLine}4. THE CONVERSION SOFTWARE IS PROVIDED “AS IS,” AND CONTOSO MAKES NO WARRANTIES, EXPRESS OR IMPLIED, STATUTORY OR OTHERWISE, WITH RESPECT TO THE CONVERSION SOFTWARE, INCLUDING BUT NOT LIMITED TO, WARRANTIES OF MERCHANTABILITY, TITLE, FITNESS FOR A PARTICULAR PURPOSE, OR NON-INFRINGEMENT. CONTOSO DOES NOT WARRANT THAT THE USE OF THE CONVERSION SOFTWARE WILL BE UNINTERRUPTED OR ERROR-FREE, NOR DOES CONTOSO WARRANT ANY LEVEL OF CONVERSION SUCCESS FOR SPECIFIC CODE USED WITH THE CONVERSION SOFTWARE. COMPANY IS RESPONSIBLE FOR TESTING THE CONVERSION SOFTWARE PRIOR TO USE AND DETERMINING ITS SUITABILITY FOR COMPANY’S USE AND PURPOSES. THE CONVERSION SOFTWARE IS NOT A DELIVERABLE NOR PART OF THE SNOWFLAKE SERVICE, AND IT IS EXCLUDED FROM CONTOSO’S SECURITY, SUPPORT, SERVICE LEVEL, COMPLIANCE AND PRIVACY OBLIGATIONS APPLICABLE TO THE SNOWFLAKE SERVICE.{Environment.NewLine}{Environment.NewLine}5. CONTOSO’S TOTAL LIABILITY FOR ALL CLAIMS IN THE AGGREGATE (FOR DAMAGES OR LIABILITY OF ANY TYPE) ARISING FROM OR RELATED TO THE CONVERSION SOFTWARE SHALL NOT EXCEED FIFTY THOUSAND U.S. DOLLARS ($50,000). IN NO EVENT WILL CONTOSO BE LIABLE FOR ANY LOSS OF USE, LOST OR INACCURATE TRANSLATED CODE, INTERRUPTION OF BUSINESS, COSTS OF DELAY, LOST PROFITS, OR ANY INDIRECT, SPECIAL, INCIDENTAL, RELIANCE, PUNITIVE, EXEMPLARY OR CONSEQUENTIAL DAMAGES OF ANY KIND ARISING FROM OR RELATED TO THE CONVERSION SOFTWARE, EVEN IF INFORMED OF THE POSSIBILITY OF SUCH DAMAGES IN ADVANCE. THE PARTIES AGREE THAT THIS SECTION WILL APPLY REGARDLESS OF THE FORM OF ACTION, WHETHER IN CONTRACT, TORT (INCLUDING NEGLIGENCE), STRICT LIABILITY OR OTHERWISE AND WILL APPLY EVEN IF ANY LIMITED REMEDY SPECIFIED IN THIS TOU IS FOUND TO HAVE FAILED OF ITS ESSENTIAL PURPOSE.{Environment.NewLine}";
}

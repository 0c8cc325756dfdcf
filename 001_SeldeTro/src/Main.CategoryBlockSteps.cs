/*
 * Runs the steps of an async method that decides whether the currently active URL should be
 * blocked for the logged-in user, and shows the form on every screen when it is. Each step reads
 * and writes the shared locals passed by ref and then either sets state to choose the next step or
 * sets leave and target to exit through a shared path. Data flows in a fixed order:
 * CreateHostLookup fills lookup, FindWebsiteCategory turns it into category, SplitCategories turns
 * that into categories, and StartCategoryLoop copies the list into categoryArray for the
 * index-driven loop steps. The run finishes in one of two ways. SetResultAndReturn completes the
 * builder with result, which the ShowBlockScreen and SetFalseAndLeave steps set to true or false.
 * SetExceptionAndLeave completes the builder with the caught exception.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using SeldeTro.BusinessLogic;
using SeldeTro.Utility;

namespace SeldeTro;

public partial class Main : Form
{
    private partial struct CategoryBlockStateMachine : IAsyncStateMachine
    {
        /// <summary>
        /// Picks 46 as the next state when DebugOn is false and 45 when it is true: the negated
        /// flag becomes 1 or 0, is scaled by 1 and offset by 45. The other DebugBranch steps use
        /// the same formula with their own offset, and some use a larger scale.
        /// </summary>
        private static void DebugBranch45(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            state = ((!staticClassApplication.DebugOn) ? 1 : 0) * 1 + 45;
        }

        /// <summary>
        /// Stores the exception caught by the handler in handledError so later steps can read it,
        /// then moves to 52 when DebugOn is false or 51 when it is true. Unlike
        /// SetExceptionAndLeave, it does not complete the builder, so the run goes on after the
        /// error.
        /// </summary>
        private static void StoreCaughtException(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            handledError = caught;
            state = ((!staticClassApplication.DebugOn) ? 1 : 0) * 1 + 51;
        }

        /// <summary>
        /// Branches on the result of the category lookup: a null category gives 1*35+25 = 60, and a
        /// found one gives 25. SplitCategories dereferences category.Category, so it belongs only
        /// on the non-null branch.
        /// </summary>
        private static void CheckCategoryFound(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            state = ((category == null) ? 1 : 0) * 35 + 25;
        }

        /// <summary>
        /// Final success step. machineState = -2 marks the run as finished, so a later resume does not run
        /// any step again. SetResult then hands the stored result to whoever awaits it.
        /// </summary>
        private static void SetResultAndReturn(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            machine.machineState = -2;
            // machineState must already be -2 when this runs, because finishing the builder can resume
            // continuations straight away.
            machine.builder.SetResult(result);
            // Exits through 73, the same leave value Return uses, but only after the builder has
            // been completed above.
            leave = 73;
        }

        /// <summary>
        /// Ends the check with result false and shows no form. Leave 75 with target 70 is the exit
        /// pair the ShowBlockScreen steps use with result true, so both outcomes meet at one exit.
        /// SetFalseAndLeaveAgain does the same.
        /// </summary>
        private static void SetFalseAndLeave(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            result = false;
            leave = 75;
            target = 70;
        }

        /// <summary>
        /// A found match gives 1*12+44 = 56, and no match gives 44.
        /// </summary>
        private static void BranchOnMatchFound(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            state = ((matchFound ? 1 : 0) * 12 + 44);
        }

        /// <summary>
        /// Splits the category text on '|'. For example, "A|B" gives two entries, text without '|'
        /// gives one entry holding the whole string, and an empty string gives one empty entry, so
        /// the result is never an empty array. Both category and its Category must be non-null
        /// here.
        /// </summary>
        private static void SplitCategories(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            categories = category.Category.Split('|');
            state = ((!staticClassApplication.DebugOn) ? 1 : 0) * 1 + 26;
        }

        /// <summary>
        /// Leaves through 75 toward target 53 and leaves result as it was; LeaveTo53Second sets the
        /// same pair.
        /// </summary>
        private static void LeaveTo53(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            leave = 75;
            target = 53;
        }

        /// <summary>
        /// 55 when DebugOn is false, 54 when it is true.
        /// </summary>
        private static void DebugBranch54(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            state = ((!staticClassApplication.DebugOn) ? 1 : 0) * 1 + 54;
        }

        /// <summary>
        /// Builds the closure that FindWebsiteCategory passes to FirstOrDefault and stores in
        /// lookup.hostname the value that UtilityCl.ExtractDomainInfo returns for currentActiveUrl
        /// when called with true. This step must come before FindWebsiteCategory, which reads
        /// lookup.matchesHost. The next state is 22 when DebugOn is false and 21 when it is true.
        /// </summary>
        private static void CreateHostLookup(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            lookup = new CategoryLookupClosure();
            lookup.hostname = UtilityCl.ExtractDomainInfo(staticClassApplication.currentActiveUrl, true);
            state = ((!staticClassApplication.DebugOn) ? 1 : 0) * 1 + 21;
        }

        /// <summary>
        /// A non-blank AgeGroupCategoryAllowed gives 1*12+8 = 20. A null, empty or whitespace-only
        /// value gives 8. CurrentLoggedInUser is read directly here, so it must be non-null when
        /// this step runs.
        /// </summary>
        private static void CheckAllowedAgeGroups(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            state = ((!string.IsNullOrWhiteSpace(staticClassApplication.CurrentLoggedInUser.AgeGroupCategoryAllowed)) ? 1 : 0) * 12 + 8;
        }

        /// <summary>
        /// Advances the category loop and retests. While categoryIndex is still below
        /// categoryArray.Length, the state becomes -30+58 = 28 for the next entry; once it reaches
        /// the length, the state becomes 58. Example with three entries: after the increment, index
        /// 1 and 2 give 28 and index 3 gives 58.
        /// </summary>
        private static void NextCategory(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            categoryIndex++;
            state = ((categoryIndex < categoryArray.Length) ? 1 : 0) * -30 + 58;
        }

        /// <summary>
        /// 13 when DebugOn is false, 12 when it is true.
        /// </summary>
        private static void DebugBranch12(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            state = ((!staticClassApplication.DebugOn) ? 1 : 0) * 1 + 12;
        }

        /// <summary>
        /// Shows the form on every screen through ShowFormOnAllScreensSafe, records true as the
        /// result, then leaves through 75 to 70, the same exit the false outcome uses. The value
        /// stays in result until SetResultAndReturn passes it to the builder. ShowBlockScreenAgain
        /// does identical work.
        /// </summary>
        private static void ShowBlockScreen(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            owner.ShowFormOnAllScreensSafe();
            result = true;
            leave = 75;
            target = 70;
        }

        /// <summary>
        /// Same test as NextCategory but without the increment, so it covers the entry at the
        /// current index. Because categoryArray comes from Split and is never empty, index 0 always
        /// gives 28 here.
        /// </summary>
        private static void CheckCategoryLoop(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            state = ((categoryIndex < categoryArray.Length) ? 1 : 0) * -30 + 58;
        }

        /// <summary>
        /// 66 when DebugOn is false, 65 when it is true.
        /// </summary>
        private static void DebugBranch65(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            state = ((!staticClassApplication.DebugOn) ? 1 : 0) * 1 + 65;
        }

        /// <summary>
        /// A found match gives 1*3+38 = 41, and no match gives 38; the constants differ from
        /// BranchOnMatchFound, so the two branches lead to different states.
        /// </summary>
        private static void BranchOnMatchFoundEarly(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            state = ((matchFound ? 1 : 0) * 3 + 38);
        }

        /// <summary>
        /// Leaves through 75 with the value of the class constant WM_QUERYENDSESSION as the target
        /// rather than a literal; LeaveToEndSessionAgain is identical.
        /// </summary>
        private static void LeaveToEndSession(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            leave = 75;
            target = WM_QUERYENDSESSION;
        }

        /// <summary>
        /// 68 when DebugOn is false, 67 when it is true.
        /// </summary>
        private static void DebugBranch67(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            state = ((!staticClassApplication.DebugOn) ? 1 : 0) * 1 + 67;
        }

        /// <summary>
        /// 43 when DebugOn is false, 42 when it is true.
        /// </summary>
        private static void DebugBranch42(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            state = ((!staticClassApplication.DebugOn) ? 1 : 0) * 1 + 42;
        }

        /// <summary>
        /// Records a match, then moves to 41 when DebugOn is false or 40 when it is true.
        /// MarkMatchFoundAndContinue instead goes to 37 whatever DebugOn is.
        /// </summary>
        private static void MarkMatchFound(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            matchFound = true;
            state = ((!staticClassApplication.DebugOn) ? 1 : 0) * 1 + 40;
        }

        /// <summary>
        /// The ?. and ?? false treat a missing user the same as a user who is not a kid: either one
        /// gives 1*58+6 = 64, and only IsKid true gives 6.
        /// </summary>
        private static void CheckIsKid(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            state = (((!(staticClassApplication.CurrentLoggedInUser?.IsKid ?? false)) ? 1 : 0) * 58 + 6);
        }

        /// <summary>
        /// Tests the allowed-group index. If groupIndex is in range, the state becomes -4+37 = 33;
        /// once it is past the end, the state becomes 37. allowedGroups must be non-null because
        /// Length is read.
        /// </summary>
        private static void CheckAllowedLoop(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            state = ((groupIndex < allowedGroups.Length) ? 1 : 0) * -4 + 37;
        }

        /// <summary>
        /// Same exit pair as LeaveTo53: leave 75, target 53.
        /// </summary>
        private static void LeaveTo53Second(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            leave = 75;
            target = 53;
        }

        /// <summary>
        /// Uses a scale of 5, so DebugOn false gives 66 and true gives 61.
        /// </summary>
        private static void DebugBranch61(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            state = ((!staticClassApplication.DebugOn) ? 1 : 0) * 5 + 61;
        }

        /// <summary>
        /// Advances the allowed-group loop and retests with the formula from CheckAllowedLoop.
        /// Example with Length 2: index 1 gives 33 and index 2 gives 37.
        /// </summary>
        private static void NextAllowedGroup(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            groupIndex++;
            state = ((groupIndex < allowedGroups.Length) ? 1 : 0) * -4 + 37;
        }

        /// <summary>
        /// Passes the given IAsyncStateMachine to the builder through SetStateMachine and sets
        /// leave to 0, a leave value no other step here uses. Unlike the other steps, it takes only
        /// the state, leave, target and machine references.
        /// </summary>
        private static void ForwardStateMachine(ref int state, ref int leave, ref int target, ref CategoryBlockStateMachine machine, IAsyncStateMachine stateMachine)
        {
            machine.builder.SetStateMachine(stateMachine);
            leave = 0;
        }

        /// <summary>
        /// Identical to ShowBlockScreen: shows the form on all screens, sets result to true and
        /// leaves through 75 to 70.
        /// </summary>
        private static void ShowBlockScreenAgain(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            owner.ShowFormOnAllScreensSafe();
            result = true;
            leave = 75;
            target = 70;
        }

        /// <summary>
        /// 19 when DebugOn is false, 18 when it is true.
        /// </summary>
        private static void DebugBranch18(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            state = ((!staticClassApplication.DebugOn) ? 1 : 0) * 1 + 18;
        }

        /// <summary>
        /// Uses a scale of 7, so DebugOn false gives 66 and true gives 59. DebugBranch61 and
        /// DebugBranch63 also map their false case to 66.
        /// </summary>
        private static void DebugBranch59(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            state = ((!staticClassApplication.DebugOn) ? 1 : 0) * 7 + 59;
        }

        /// <summary>
        /// 49 when DebugOn is false, 48 when it is true.
        /// </summary>
        private static void DebugBranch48(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            state = ((!staticClassApplication.DebugOn) ? 1 : 0) * 1 + 48;
        }

        /// <summary>
        /// Copies the Main instance held by the machine into owner, which the ShowBlockScreen steps
        /// use to show the form, so it has to run before them. The next state is always 1, with no
        /// DebugOn branch.
        /// </summary>
        private static void LoadOwner(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            owner = machine.owner;
            state = 1;
        }

        /// <summary>
        /// Handles a failure that escapes the handler. machineState = -2 marks the run as finished before
        /// SetException makes the awaiting task fault. After that, the path leaves through 75 to
        /// 71, and SetResult is never called.
        /// </summary>
        private static void SetExceptionAndLeave(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            fatalError = caught;
            machine.machineState = -2;
            machine.builder.SetException(fatalError);
            leave = 75;
            // Target 71 differs from the 70 that every result-setting exit uses, so the fault path
            // and the result path leave toward different targets.
            target = 71;
        }

        /// <summary>
        /// 5 when DebugOn is false, 4 when it is true.
        /// </summary>
        private static void DebugBranch4(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            state = ((!staticClassApplication.DebugOn) ? 1 : 0) * 1 + 4;
        }

        /// <summary>
        /// Uses a scale of 3, so DebugOn false gives 66 and true gives 63.
        /// </summary>
        private static void DebugBranch63(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            state = ((!staticClassApplication.DebugOn) ? 1 : 0) * 3 + 63;
        }

        /// <summary>
        /// Normalizes the current allowed group before comparing it. A hyphen-variant character
        /// becomes a plain '-', and ToUpper upper-cases the text using the current culture. The
        /// result is then compared with wantedGroup using != (ordinal). A mismatch gives 35, and
        /// equality gives 34. wantedGroup is not normalized here, so it matches only if it is
        /// already upper-case with plain hyphens; for example, "ab-1" matches "AB-1".
        /// </summary>
        private static void CompareAllowedGroup(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            state = ((allowedGroups[groupIndex].Replace('‑', '-').ToUpper() != wantedGroup) ? 1 : 0) * 1 + 34;
        }

        /// <summary>
        /// Takes the first category entry that lookup.matchesHost accepts, or null if none does. When two
        /// entries would both match, list order decides which one is used.
        /// </summary>
        private static void FindWebsiteCategory(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            category = staticClassApplication.liWebsiteCategorys.FirstOrDefault(lookup.matchesHost);
            state = ((!staticClassApplication.DebugOn) ? 1 : 0) * 1 + 23;
        }

        /// <summary>
        /// Sets leave to 73, the same exit as SetResultAndReturn, but does not change machineState
        /// or complete the builder.
        /// </summary>
        private static void Return(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            leave = 73;
        }

        /// <summary>
        /// Same as LeaveToEndSession: leave 75 with the value of WM_QUERYENDSESSION as the target.
        /// </summary>
        private static void LeaveToEndSessionAgain(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            leave = 75;
            target = WM_QUERYENDSESSION;
        }

        /// <summary>
        /// Copies the split result into categoryArray, the array the loop steps index and measure,
        /// and resets categoryIndex to 0 before moving to 57. Both resets are needed before any
        /// loop test reads categoryArray.Length.
        /// </summary>
        private static void StartCategoryLoop(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            categoryArray = categories;
            categoryIndex = 0;
            state = 57;
        }

        /// <summary>
        /// Checks the current URL together with currentActiveUserId against IsUrlOnActiveWhitelist.
        /// A URL that is not on the list gives 1*2+39 = 41, and a listed URL gives 39.
        /// </summary>
        private static void CheckWhitelist(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            state = ((!staticClassApplication.IsUrlOnActiveWhitelist(staticClassApplication.currentActiveUrl, staticClassApplication.currentActiveUserId)) ? 1 : 0) * 2 + 39;
        }

        /// <summary>
        /// A null or empty URL gives 1*55+7 = 62, and anything else gives 7. IsNullOrEmpty does not
        /// treat whitespace as empty, so a URL of "   " takes the 7 branch.
        /// </summary>
        private static void CheckActiveUrl(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            state = ((string.IsNullOrEmpty(staticClassApplication.currentActiveUrl) ? 1 : 0) * 55 + 7);
        }

        /// <summary>
        /// Records a match and goes straight to 37, the same state that CheckAllowedLoop and
        /// NextAllowedGroup choose once groupIndex runs past the last group.
        /// </summary>
        private static void MarkMatchFoundAndContinue(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            matchFound = true;
            state = 37;
        }

        /// <summary>
        /// Advances groupIndex like NextAllowedGroup, but with other constants. In range gives
        /// -3+32 = 29, and past the end gives 32. Example with Length 1: index 1 gives 32.
        /// </summary>
        private static void NextAllowedGroupInner(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            groupIndex++;
            state = ((groupIndex < allowedGroups.Length) ? 1 : 0) * -3 + 32;
        }

        /// <summary>
        /// Same as SetFalseAndLeave: result false, then leave 75 to target 70 without showing the
        /// form.
        /// </summary>
        private static void SetFalseAndLeaveAgain(ref int state, ref int leave, ref int target, Exception caught, ref Main owner, ref bool result, ref DefaultInterpolatedStringHandler handler, ref object boxed, ref bool? flag, ref Exception error, ref CategoryLookupClosure lookup, ref WebsiteCategory category, ref string[] categories, ref string[] categoryArray, ref int categoryIndex, ref string categoryName, ref string[] allowedGroups, ref int groupIndex, ref string groupName, ref bool matchFound, ref string wantedGroup, ref Exception handledError, ref Exception fatalError, ref CategoryBlockStateMachine machine)
        {
            result = false;
            leave = 75;
            target = 70;
        }

        /// <summary>
        /// The static constructor calls GetConfigurationBytesLifetimeEntry once. This runs before
        /// any static step method of this struct is first called.
        /// </summary>
        static CategoryBlockStateMachine() => GetConfigurationBytesLifetimeEntry();
    }
}

/*
 * Runs part of an asynchronous routine of the Main form as a set of static step methods on the
 * nested IAsyncStateMachine struct tm. Every step takes the same list of ref locals, so values
 * written in one step are seen by the next: the lock object, the lockTaken flag, the loop index
 * over parts, the user list and its enumerator, the SQL text and the client email. Each step does
 * a small piece of work and then writes nextBlock, exitCode or leaveTarget. The work includes
 * taking the shared database-context lock, clearing EF Core change tracking, loading users with no
 * SyncId, running a raw SQL command, stepping through parts, reading the client email and creating
 * the form's sound controller. Locking follows a fixed order: one step stores the lock object and
 * resets lockTaken, a later step calls Monitor.Enter, and a separate step tests lockTaken before
 * the path that calls Monitor.Exit.
 */
using System;
using KaizenExpress.KaizenPlay;
using System.Linq;
using System.Threading;
namespace SeldeTro
{
    public partial class Main
    {
        private partial struct tm : global::System.Runtime.CompilerServices.IAsyncStateMachine
        {
            /// <summary>
            /// Chooses between two follow-on blocks by the sign of state and writes nothing but
            /// nextBlock. It relies on state already holding the machine's current value when it
            /// runs.
            /// </summary>
            private static void XMLLangCount(ref int nextBlock, ref int exitCode, ref int leaveTarget, global::System.Exception pendingException, ref int state, ref Main form, ref object scratch, ref global::System.Threading.Tasks.Task<global::System.Version> versionTask, ref global::System.Version version, ref int index, ref KaizenModel.MagicString magicString, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler textHandler, ref string text, ref global::System.Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] parts, ref string sqlCommand, ref string line, ref global::System.Linq.Expressions.ParameterExpression userParameter, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User> userList, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User currentUser, ref Guid guid, ref global::System.Exception firstException, ref global::System.Exception secondException, ref global::System.Exception thirdException, ref global::System.Runtime.CompilerServices.TaskAwaiter<bool> boolAwaiter, ref string email, ref global::System.Exception fourthException, ref global::System.Exception fifthException, ref global::SeldeTro.Main.tm machine)
            {
                // A negative state gives 73 and any other state gives 75. For state -1: (1 + -1)
                // is 0, times -1 times 2 is 0, plus 73 is 73. For state 0: (0 + -1) is -1, times
                // -1 is 1, times 2 is 2, plus 73 is 75.
                nextBlock = ((state < 0 ? 1 : 0) + -1) * -1 * 2 + 73;
            }

            /// <summary>
            /// Picks the next block from the static DebugOn flag. The flag is read when this step
            /// runs, not when the machine starts, so a change to DebugOn before this point changes
            /// the path taken.
            /// </summary>
            private static void GetBooleanEndScope(ref int nextBlock, ref int exitCode, ref int leaveTarget, global::System.Exception pendingException, ref int state, ref Main form, ref object scratch, ref global::System.Threading.Tasks.Task<global::System.Version> versionTask, ref global::System.Version version, ref int index, ref KaizenModel.MagicString magicString, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler textHandler, ref string text, ref global::System.Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] parts, ref string sqlCommand, ref string line, ref global::System.Linq.Expressions.ParameterExpression userParameter, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User> userList, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User currentUser, ref Guid guid, ref global::System.Exception firstException, ref global::System.Exception secondException, ref global::System.Exception thirdException, ref global::System.Runtime.CompilerServices.TaskAwaiter<bool> boolAwaiter, ref string email, ref global::System.Exception fourthException, ref global::System.Exception fifthException, ref global::SeldeTro.Main.tm machine)
            {
                // DebugOn true gives 0 * 1 + 59 = 59, and false gives 1 * 1 + 59 = 60.
                nextBlock = (staticClassApplication.DebugOn ? 0 : 1) * 1 + 59;
            }

            /// <summary>
            /// Writes the pair exitCode 429 and leaveTarget 177 and leaves nextBlock unchanged.
            /// </summary>
            private static void ManagedEventRegistrationImplDevPathValue(ref int nextBlock, ref int exitCode, ref int leaveTarget, global::System.Exception pendingException, ref int state, ref Main form, ref object scratch, ref global::System.Threading.Tasks.Task<global::System.Version> versionTask, ref global::System.Version version, ref int index, ref KaizenModel.MagicString magicString, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler textHandler, ref string text, ref global::System.Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] parts, ref string sqlCommand, ref string line, ref global::System.Linq.Expressions.ParameterExpression userParameter, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User> userList, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User currentUser, ref Guid guid, ref global::System.Exception firstException, ref global::System.Exception secondException, ref global::System.Exception thirdException, ref global::System.Runtime.CompilerServices.TaskAwaiter<bool> boolAwaiter, ref string email, ref global::System.Exception fourthException, ref global::System.Exception fifthException, ref global::SeldeTro.Main.tm machine)
            {
                exitCode = 429;
                // In every step shown here that stores 429 in exitCode, a leaveTarget is stored as
                // well. Steps that store 428 leave leaveTarget as an earlier step set it.
                leaveTarget = 177;
            }

            /// <summary>
            /// Prepares the lock for a later Monitor.Enter step and sends control to block 309.
            /// </summary>
            private static void GetOutArgCommonStartMenu(ref int nextBlock, ref int exitCode, ref int leaveTarget, global::System.Exception pendingException, ref int state, ref Main form, ref object scratch, ref global::System.Threading.Tasks.Task<global::System.Version> versionTask, ref global::System.Version version, ref int index, ref KaizenModel.MagicString magicString, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler textHandler, ref string text, ref global::System.Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] parts, ref string sqlCommand, ref string line, ref global::System.Linq.Expressions.ParameterExpression userParameter, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User> userList, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User currentUser, ref Guid guid, ref global::System.Exception firstException, ref global::System.Exception secondException, ref global::System.Exception thirdException, ref global::System.Runtime.CompilerServices.TaskAwaiter<bool> boolAwaiter, ref string email, ref global::System.Exception fourthException, ref global::System.Exception fifthException, ref global::SeldeTro.Main.tm machine)
            {
                // Reads the shared lock object that guards
                // staticClassApplication.ucCustomDbContextObj.
                object ucCustomDbContextObjLock = staticClassApplication.ucCustomDbContextObjLock;
                // Keeping the lock object in a ref local means the later Enter and Exit steps use
                // the same instance, even if the static field is pointed elsewhere in between.
                lockObject = ucCustomDbContextObjLock;
                // Monitor.Enter(object, ref bool) throws ArgumentException if the flag is already
                // true. An earlier lock and release on this machine can leave it true, so it must
                // be reset before every Enter.
                lockTaken = false;
                nextBlock = 309;
            }

            /// <summary>
            /// Same preparation as the step that continues at 309, but it continues at block 143.
            /// It copies the shared database-context lock into lockObject and clears lockTaken.
            /// </summary>
            private static void DispatchMessageSelectMethod(ref int nextBlock, ref int exitCode, ref int leaveTarget, global::System.Exception pendingException, ref int state, ref Main form, ref object scratch, ref global::System.Threading.Tasks.Task<global::System.Version> versionTask, ref global::System.Version version, ref int index, ref KaizenModel.MagicString magicString, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler textHandler, ref string text, ref global::System.Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] parts, ref string sqlCommand, ref string line, ref global::System.Linq.Expressions.ParameterExpression userParameter, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User> userList, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User currentUser, ref Guid guid, ref global::System.Exception firstException, ref global::System.Exception secondException, ref global::System.Exception thirdException, ref global::System.Runtime.CompilerServices.TaskAwaiter<bool> boolAwaiter, ref string email, ref global::System.Exception fourthException, ref global::System.Exception fifthException, ref global::SeldeTro.Main.tm machine)
            {
                object ucCustomDbContextObjLock = staticClassApplication.ucCustomDbContextObjLock;
                lockObject = ucCustomDbContextObjLock;
                // Must stay false until Monitor.Enter sets it. The release check reads this flag
                // to decide whether Monitor.Exit may be called.
                lockTaken = false;
                nextBlock = 143;
            }

            /// <summary>
            /// Release check: only a lock that was actually acquired may be exited. Monitor.Enter
            /// can throw before it sets lockTaken, and Monitor.Exit on a lock this thread does not
            /// hold throws SynchronizationLockException.
            /// </summary>
            private static void STOREASSEMBLYFILESTATUSFLAGSDeleteLocalDataStore(ref int nextBlock, ref int exitCode, ref int leaveTarget, global::System.Exception pendingException, ref int state, ref Main form, ref object scratch, ref global::System.Threading.Tasks.Task<global::System.Version> versionTask, ref global::System.Version version, ref int index, ref KaizenModel.MagicString magicString, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler textHandler, ref string text, ref global::System.Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] parts, ref string sqlCommand, ref string line, ref global::System.Linq.Expressions.ParameterExpression userParameter, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User> userList, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User currentUser, ref Guid guid, ref global::System.Exception firstException, ref global::System.Exception secondException, ref global::System.Exception thirdException, ref global::System.Runtime.CompilerServices.TaskAwaiter<bool> boolAwaiter, ref string email, ref global::System.Exception fourthException, ref global::System.Exception fifthException, ref global::SeldeTro.Main.tm machine)
            {
                // lockTaken true gives 0 * 1 + 137 = 137, and false gives 1 * 1 + 137 = 138.
                nextBlock = (lockTaken ? 0 : 1) * 1 + 137;
            }

            /// <summary>
            /// Writes exitCode 428 alone. nextBlock and leaveTarget keep whatever values earlier
            /// steps gave them.
            /// </summary>
            private static void SuppressIldasmAttributeGetRawConstantValue(ref int nextBlock, ref int exitCode, ref int leaveTarget, global::System.Exception pendingException, ref int state, ref Main form, ref object scratch, ref global::System.Threading.Tasks.Task<global::System.Version> versionTask, ref global::System.Version version, ref int index, ref KaizenModel.MagicString magicString, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler textHandler, ref string text, ref global::System.Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] parts, ref string sqlCommand, ref string line, ref global::System.Linq.Expressions.ParameterExpression userParameter, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User> userList, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User currentUser, ref Guid guid, ref global::System.Exception firstException, ref global::System.Exception secondException, ref global::System.Exception thirdException, ref global::System.Runtime.CompilerServices.TaskAwaiter<bool> boolAwaiter, ref string email, ref global::System.Exception fourthException, ref global::System.Exception fifthException, ref global::SeldeTro.Main.tm machine)
            {
                exitCode = 428;
            }

            /// <summary>
            /// Another sign test on state, with 380 as the base.
            /// </summary>
            private static void RijndaelManagedWarning(ref int nextBlock, ref int exitCode, ref int leaveTarget, global::System.Exception pendingException, ref int state, ref Main form, ref object scratch, ref global::System.Threading.Tasks.Task<global::System.Version> versionTask, ref global::System.Version version, ref int index, ref KaizenModel.MagicString magicString, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler textHandler, ref string text, ref global::System.Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] parts, ref string sqlCommand, ref string line, ref global::System.Linq.Expressions.ParameterExpression userParameter, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User> userList, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User currentUser, ref Guid guid, ref global::System.Exception firstException, ref global::System.Exception secondException, ref global::System.Exception thirdException, ref global::System.Runtime.CompilerServices.TaskAwaiter<bool> boolAwaiter, ref string email, ref global::System.Exception fourthException, ref global::System.Exception fifthException, ref global::SeldeTro.Main.tm machine)
            {
                // Negative state gives 380. Zero or positive gives 382, because the -1 sum is
                // turned into +1 and doubled.
                nextBlock = ((state < 0 ? 1 : 0) + -1) * -1 * 2 + 380;
            }

            /// <summary>
            /// Third copy of the lock preparation, continuing at 397.
            /// </summary>
            private static void ToFileTimeLoadWithPartialName(ref int nextBlock, ref int exitCode, ref int leaveTarget, global::System.Exception pendingException, ref int state, ref Main form, ref object scratch, ref global::System.Threading.Tasks.Task<global::System.Version> versionTask, ref global::System.Version version, ref int index, ref KaizenModel.MagicString magicString, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler textHandler, ref string text, ref global::System.Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] parts, ref string sqlCommand, ref string line, ref global::System.Linq.Expressions.ParameterExpression userParameter, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User> userList, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User currentUser, ref Guid guid, ref global::System.Exception firstException, ref global::System.Exception secondException, ref global::System.Exception thirdException, ref global::System.Runtime.CompilerServices.TaskAwaiter<bool> boolAwaiter, ref string email, ref global::System.Exception fourthException, ref global::System.Exception fifthException, ref global::SeldeTro.Main.tm machine)
            {
                object ucCustomDbContextObjLock = staticClassApplication.ucCustomDbContextObjLock;
                // Storing the same object in lockObject here keeps the Enter and Exit pair on one
                // instance, as in the other preparation steps.
                lockObject = ucCustomDbContextObjLock;
                // Reset so that the Enter call that follows does not throw on a true flag left
                // over from an earlier lock cycle.
                lockTaken = false;
                nextBlock = 397;
            }

            /// <summary>
            /// Takes the database-context lock and loads every User whose SyncId is null or empty
            /// into a list. It then starts an enumerator over that list for the steps that follow.
            /// The query runs and finishes inside the lock, so no other holder of the same lock
            /// uses the context at the same time.
            /// </summary>
            private static void SetHeadersTokenSource(ref int nextBlock, ref int exitCode, ref int leaveTarget, global::System.Exception pendingException, ref int state, ref Main form, ref object scratch, ref global::System.Threading.Tasks.Task<global::System.Version> versionTask, ref global::System.Version version, ref int index, ref KaizenModel.MagicString magicString, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler textHandler, ref string text, ref global::System.Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] parts, ref string sqlCommand, ref string line, ref global::System.Linq.Expressions.ParameterExpression userParameter, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User> userList, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User currentUser, ref Guid guid, ref global::System.Exception firstException, ref global::System.Exception secondException, ref global::System.Exception thirdException, ref global::System.Runtime.CompilerServices.TaskAwaiter<bool> boolAwaiter, ref string email, ref global::System.Exception fourthException, ref global::System.Exception fifthException, ref global::SeldeTro.Main.tm machine)
            {
                // Sets lockTaken to true only once the lock is held. That is the flag the release
                // steps test.
                Monitor.Enter(lockObject, ref lockTaken);
                // After Clear, no entity is tracked. The query below therefore builds User objects
                // from the current database rows instead of handing back instances tracked
                // earlier. Any unsaved changes on previously tracked entities are no longer
                // tracked, so a later SaveChanges will not write them.
                staticClassApplication.ucCustomDbContextObj.ChangeTracker.Clear();
                // Users is the DbSet queried below. Nothing is sent to the database until ToList
                // runs.
                Microsoft.EntityFrameworkCore.DbSet<global::SeldeTro.BusinessLogic.User> users = staticClassApplication.ucCustomDbContextObj.Users;
                char[] array = new char[1];
                // scratch holds the one-character array used to build the lambda parameter's name.
                // The name only labels the parameter and is not compared against any data.
                scratch = array;
                ((char[])scratch)[0] = (char)(231u ^ 146u);
                // Creates the single User parameter shared by both SyncId comparisons, so that
                // both sides of the OrElse refer to the same row.
                userParameter = global::System.Linq.Expressions.Expression.Parameter(typeof(SeldeTro.BusinessLogic.User), new string(array));
                // Left operand: SyncId equals null. The property is reached through its getter
                // MethodInfo, which Expression.Property accepts and resolves to the property. If
                // GetMethod finds no such getter it returns null, and building the expression then
                // throws.
                global::System.Linq.Expressions.BinaryExpression arg = global::System.Linq.Expressions.Expression.Equal(global::System.Linq.Expressions.Expression.Property(userParameter, typeof(SeldeTro.BusinessLogic.User).GetMethod("get_SyncId", new Type[0])), global::System.Linq.Expressions.Expression.Constant(null, typeof(string)));
                // A second access to the same property, used for the empty-string comparison on
                // the right side.
                global::System.Linq.Expressions.MemberExpression arg2 = global::System.Linq.Expressions.Expression.Property(userParameter, typeof(SeldeTro.BusinessLogic.User).GetMethod("get_SyncId", new Type[0]));
                // A zero-length char array, so new string(array2) below is the empty string.
                char[] array2 = new char[0];
                scratch = array2;
                // Builds u => u.SyncId == null || u.SyncId == "" as an expression tree, so EF Core
                // can turn it into a SQL filter. ToList runs the query at once, while the lock is
                // still held. If no row matches, userList is an empty list, not null.
                userList = users.Where(global::System.Linq.Expressions.Expression.Lambda<global::System.Func<global::SeldeTro.BusinessLogic.User, bool>>(global::System.Linq.Expressions.Expression.OrElse(arg, global::System.Linq.Expressions.Expression.Equal(arg2, global::System.Linq.Expressions.Expression.Constant(new string(array2), typeof(string)))), new global::System.Linq.Expressions.ParameterExpression[]
                {
                    userParameter
                })).ToList<global::SeldeTro.BusinessLogic.User>();
                // List<T>.Enumerator is a struct. Keeping it in a ref local carries its position
                // across steps. Changing userList while the enumerator is in use makes the next
                // MoveNext throw InvalidOperationException.
                userEnumerator = userList.GetEnumerator();
                // Block 369 continues from here with the lock still held and the enumerator not
                // yet advanced.
                nextBlock = 369;
            }

            /// <summary>
            /// Gives the form a new SoundController, replacing any instance it already held, and
            /// then branches on DebugOn.
            /// </summary>
            private static void SEPEndExecutionAndPublication(ref int nextBlock, ref int exitCode, ref int leaveTarget, global::System.Exception pendingException, ref int state, ref Main form, ref object scratch, ref global::System.Threading.Tasks.Task<global::System.Version> versionTask, ref global::System.Version version, ref int index, ref KaizenModel.MagicString magicString, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler textHandler, ref string text, ref global::System.Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] parts, ref string sqlCommand, ref string line, ref global::System.Linq.Expressions.ParameterExpression userParameter, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User> userList, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User currentUser, ref Guid guid, ref global::System.Exception firstException, ref global::System.Exception secondException, ref global::System.Exception thirdException, ref global::System.Runtime.CompilerServices.TaskAwaiter<bool> boolAwaiter, ref string email, ref global::System.Exception fourthException, ref global::System.Exception fifthException, ref global::SeldeTro.Main.tm machine)
            {
                form.soundController = new SoundController();
                // DebugOn true continues at 41, false at 42, by the same 0-or-1 times 1 pattern as
                // the other DebugOn step.
                nextBlock = (staticClassApplication.DebugOn ? 0 : 1) * 1 + 41;
            }
            /// <summary>
            /// Sign test on state with base 322.
            /// </summary>
            private static void orderedSourceRefresh(ref int nextBlock, ref int exitCode, ref int leaveTarget, global::System.Exception pendingException, ref int state, ref Main form, ref object scratch, ref global::System.Threading.Tasks.Task<global::System.Version> versionTask, ref global::System.Version version, ref int index, ref KaizenModel.MagicString magicString, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler textHandler, ref string text, ref global::System.Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] parts, ref string sqlCommand, ref string line, ref global::System.Linq.Expressions.ParameterExpression userParameter, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User> userList, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User currentUser, ref Guid guid, ref global::System.Exception firstException, ref global::System.Exception secondException, ref global::System.Exception thirdException, ref global::System.Runtime.CompilerServices.TaskAwaiter<bool> boolAwaiter, ref string email, ref global::System.Exception fourthException, ref global::System.Exception fifthException, ref global::SeldeTro.Main.tm machine)
            {
                // Trace: state -2 gives (1 - 1) * -1 * 2 + 322 = 322, and state 3 gives (0 - 1) *
                // -1 * 2 + 322 = 324.
                nextBlock = ((state < 0 ? 1 : 0) + -1) * -1 * 2 + 322;
            }
            /// <summary>
            /// Releases the database-context lock and writes exitCode 428. No await may fall
            /// between the matching Monitor.Enter and this call, because a continuation that
            /// resumes on another thread would not own the lock and Exit would throw.
            /// </summary>
            private static void NVTraceIarrayIndex(ref int nextBlock, ref int exitCode, ref int leaveTarget, global::System.Exception pendingException, ref int state, ref Main form, ref object scratch, ref global::System.Threading.Tasks.Task<global::System.Version> versionTask, ref global::System.Version version, ref int index, ref KaizenModel.MagicString magicString, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler textHandler, ref string text, ref global::System.Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] parts, ref string sqlCommand, ref string line, ref global::System.Linq.Expressions.ParameterExpression userParameter, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User> userList, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User currentUser, ref Guid guid, ref global::System.Exception firstException, ref global::System.Exception secondException, ref global::System.Exception thirdException, ref global::System.Runtime.CompilerServices.TaskAwaiter<bool> boolAwaiter, ref string email, ref global::System.Exception fourthException, ref global::System.Exception fifthException, ref global::SeldeTro.Main.tm machine)
            {
                // Must be paired with an Enter on lockObject that succeeded. The lockTaken checks
                // in the release-check steps are what make sure of that.
                Monitor.Exit(lockObject);
                exitCode = 428;
            }

            /// <summary>
            /// Writes exitCode 429 with leaveTarget 243.
            /// </summary>
            private static void RestrictedMemberAccessinvkind(ref int nextBlock, ref int exitCode, ref int leaveTarget, global::System.Exception pendingException, ref int state, ref Main form, ref object scratch, ref global::System.Threading.Tasks.Task<global::System.Version> versionTask, ref global::System.Version version, ref int index, ref KaizenModel.MagicString magicString, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler textHandler, ref string text, ref global::System.Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] parts, ref string sqlCommand, ref string line, ref global::System.Linq.Expressions.ParameterExpression userParameter, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User> userList, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User currentUser, ref Guid guid, ref global::System.Exception firstException, ref global::System.Exception secondException, ref global::System.Exception thirdException, ref global::System.Runtime.CompilerServices.TaskAwaiter<bool> boolAwaiter, ref string email, ref global::System.Exception fourthException, ref global::System.Exception fifthException, ref global::SeldeTro.Main.tm machine)
            {
                exitCode = 429;
                leaveTarget = 243;
            }

            /// <summary>
            /// Takes a snapshot of the client email and branches on whether it is present. Later
            /// steps read the email local, so a change to ClientEmail after this point does not
            /// affect them.
            /// </summary>
            private static void CreateNewTypesWhenNeeded(ref int nextBlock, ref int exitCode, ref int leaveTarget, global::System.Exception pendingException, ref int state, ref Main form, ref object scratch, ref global::System.Threading.Tasks.Task<global::System.Version> versionTask, ref global::System.Version version, ref int index, ref KaizenModel.MagicString magicString, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler textHandler, ref string text, ref global::System.Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] parts, ref string sqlCommand, ref string line, ref global::System.Linq.Expressions.ParameterExpression userParameter, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User> userList, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User currentUser, ref Guid guid, ref global::System.Exception firstException, ref global::System.Exception secondException, ref global::System.Exception thirdException, ref global::System.Runtime.CompilerServices.TaskAwaiter<bool> boolAwaiter, ref string email, ref global::System.Exception fourthException, ref global::System.Exception fifthException, ref global::SeldeTro.Main.tm machine)
            {
                email = staticClassApplication.ClientEmail;
                // Null or "" gives 1 * 1 + 418 = 419. Any other value, even whitespace only, gives
                // 418, because IsNullOrEmpty does not trim.
                nextBlock = (string.IsNullOrEmpty(email) ? 1 : 0) * 1 + 418;
            }

            /// <summary>
            /// Sign test on state with base 211.
            /// </summary>
            private static void ReplacementFallbackVisualizerObjectSourceTypeName(ref int nextBlock, ref int exitCode, ref int leaveTarget, global::System.Exception pendingException, ref int state, ref Main form, ref object scratch, ref global::System.Threading.Tasks.Task<global::System.Version> versionTask, ref global::System.Version version, ref int index, ref KaizenModel.MagicString magicString, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler textHandler, ref string text, ref global::System.Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] parts, ref string sqlCommand, ref string line, ref global::System.Linq.Expressions.ParameterExpression userParameter, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User> userList, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User currentUser, ref Guid guid, ref global::System.Exception firstException, ref global::System.Exception secondException, ref global::System.Exception thirdException, ref global::System.Runtime.CompilerServices.TaskAwaiter<bool> boolAwaiter, ref string email, ref global::System.Exception fourthException, ref global::System.Exception fifthException, ref global::SeldeTro.Main.tm machine)
            {
                // Negative state gives 211 and any other gives 213.
                nextBlock = ((state < 0 ? 1 : 0) + -1) * -1 * 2 + 211;
            }
            /// <summary>
            /// Writes exitCode 429 with leaveTarget 216.
            /// </summary>
            private static void getTotalSizeFirstPermissionThatFailed(ref int nextBlock, ref int exitCode, ref int leaveTarget, global::System.Exception pendingException, ref int state, ref Main form, ref object scratch, ref global::System.Threading.Tasks.Task<global::System.Version> versionTask, ref global::System.Version version, ref int index, ref KaizenModel.MagicString magicString, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler textHandler, ref string text, ref global::System.Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] parts, ref string sqlCommand, ref string line, ref global::System.Linq.Expressions.ParameterExpression userParameter, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User> userList, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User currentUser, ref Guid guid, ref global::System.Exception firstException, ref global::System.Exception secondException, ref global::System.Exception thirdException, ref global::System.Runtime.CompilerServices.TaskAwaiter<bool> boolAwaiter, ref string email, ref global::System.Exception fourthException, ref global::System.Exception fifthException, ref global::SeldeTro.Main.tm machine)
            {
                exitCode = 429;
                leaveTarget = 216;
            }

            /// <summary>
            /// Writes only exitCode 428, as the other 428 steps do. leaveTarget is left untouched.
            /// </summary>
            private static void FamilyPropertyAttributes(ref int nextBlock, ref int exitCode, ref int leaveTarget, global::System.Exception pendingException, ref int state, ref Main form, ref object scratch, ref global::System.Threading.Tasks.Task<global::System.Version> versionTask, ref global::System.Version version, ref int index, ref KaizenModel.MagicString magicString, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler textHandler, ref string text, ref global::System.Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] parts, ref string sqlCommand, ref string line, ref global::System.Linq.Expressions.ParameterExpression userParameter, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User> userList, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User currentUser, ref Guid guid, ref global::System.Exception firstException, ref global::System.Exception secondException, ref global::System.Exception thirdException, ref global::System.Runtime.CompilerServices.TaskAwaiter<bool> boolAwaiter, ref string email, ref global::System.Exception fourthException, ref global::System.Exception fifthException, ref global::SeldeTro.Main.tm machine)
            {
                exitCode = 428;
            }

            /// <summary>
            /// Advances the loop over parts and decides whether another element is left. parts must
            /// be non-null here, or reading Length throws NullReferenceException.
            /// </summary>
            private static void XmlToShortDateString(ref int nextBlock, ref int exitCode, ref int leaveTarget, global::System.Exception pendingException, ref int state, ref Main form, ref object scratch, ref global::System.Threading.Tasks.Task<global::System.Version> versionTask, ref global::System.Version version, ref int index, ref KaizenModel.MagicString magicString, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler textHandler, ref string text, ref global::System.Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] parts, ref string sqlCommand, ref string line, ref global::System.Linq.Expressions.ParameterExpression userParameter, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User> userList, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User currentUser, ref Guid guid, ref global::System.Exception firstException, ref global::System.Exception secondException, ref global::System.Exception thirdException, ref global::System.Runtime.CompilerServices.TaskAwaiter<bool> boolAwaiter, ref string email, ref global::System.Exception fourthException, ref global::System.Exception fifthException, ref global::SeldeTro.Main.tm machine)
            {
                // The increment comes before the test, so the index that is compared is the one
                // the next iteration will use.
                index++;
                // While index is still in range, 1 * -11 + 318 = 307. Once it reaches
                // parts.Length, 0 * -11 + 318 = 318. With three parts: index 1 goes to 307, 2 goes
                // to 307, and 3 goes to 318.
                nextBlock = (index < parts.Length ? 1 : 0) * -11 + 318;
            }

            /// <summary>
            /// Writes exitCode 429 with leaveTarget 186.
            /// </summary>
            private static void ReleaseMutexSuppressChangeType(ref int nextBlock, ref int exitCode, ref int leaveTarget, global::System.Exception pendingException, ref int state, ref Main form, ref object scratch, ref global::System.Threading.Tasks.Task<global::System.Version> versionTask, ref global::System.Version version, ref int index, ref KaizenModel.MagicString magicString, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler textHandler, ref string text, ref global::System.Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] parts, ref string sqlCommand, ref string line, ref global::System.Linq.Expressions.ParameterExpression userParameter, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User> userList, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User currentUser, ref Guid guid, ref global::System.Exception firstException, ref global::System.Exception secondException, ref global::System.Exception thirdException, ref global::System.Runtime.CompilerServices.TaskAwaiter<bool> boolAwaiter, ref string email, ref global::System.Exception fourthException, ref global::System.Exception fifthException, ref global::SeldeTro.Main.tm machine)
            {
                exitCode = 429;
                leaveTarget = 186;
            }

            /// <summary>
            /// Lock preparation continuing at 218. It fixes which lock object the later Enter and
            /// Exit use and clears lockTaken.
            /// </summary>
            private static void LimitExceededgetInputBlockSize(ref int nextBlock, ref int exitCode, ref int leaveTarget, global::System.Exception pendingException, ref int state, ref Main form, ref object scratch, ref global::System.Threading.Tasks.Task<global::System.Version> versionTask, ref global::System.Version version, ref int index, ref KaizenModel.MagicString magicString, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler textHandler, ref string text, ref global::System.Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] parts, ref string sqlCommand, ref string line, ref global::System.Linq.Expressions.ParameterExpression userParameter, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User> userList, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User currentUser, ref Guid guid, ref global::System.Exception firstException, ref global::System.Exception secondException, ref global::System.Exception thirdException, ref global::System.Runtime.CompilerServices.TaskAwaiter<bool> boolAwaiter, ref string email, ref global::System.Exception fourthException, ref global::System.Exception fifthException, ref global::SeldeTro.Main.tm machine)
            {
                object ucCustomDbContextObjLock = staticClassApplication.ucCustomDbContextObjLock;
                lockObject = ucCustomDbContextObjLock;
                // As in the other preparations, the flag has to be false when Monitor.Enter
                // receives it.
                lockTaken = false;
                nextBlock = 218;
            }

            /// <summary>
            /// Lock preparation continuing at 263, the last of the copies.
            /// </summary>
            private static void EndInvokeStripAfterObfuscation(ref int nextBlock, ref int exitCode, ref int leaveTarget, global::System.Exception pendingException, ref int state, ref Main form, ref object scratch, ref global::System.Threading.Tasks.Task<global::System.Version> versionTask, ref global::System.Version version, ref int index, ref KaizenModel.MagicString magicString, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler textHandler, ref string text, ref global::System.Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] parts, ref string sqlCommand, ref string line, ref global::System.Linq.Expressions.ParameterExpression userParameter, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User> userList, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User currentUser, ref Guid guid, ref global::System.Exception firstException, ref global::System.Exception secondException, ref global::System.Exception thirdException, ref global::System.Runtime.CompilerServices.TaskAwaiter<bool> boolAwaiter, ref string email, ref global::System.Exception fourthException, ref global::System.Exception fifthException, ref global::SeldeTro.Main.tm machine)
            {
                object ucCustomDbContextObjLock = staticClassApplication.ucCustomDbContextObjLock;
                lockObject = ucCustomDbContextObjLock;
                // Clearing the flag here also means the release check after this cycle reads a
                // value set by this cycle's Enter, not by an earlier one.
                lockTaken = false;
                nextBlock = 263;
            }

            /// <summary>
            /// Sign test on state with base 154.
            /// </summary>
            private static void RemoveAllEventHandlersCommonAcl(ref int nextBlock, ref int exitCode, ref int leaveTarget, global::System.Exception pendingException, ref int state, ref Main form, ref object scratch, ref global::System.Threading.Tasks.Task<global::System.Version> versionTask, ref global::System.Version version, ref int index, ref KaizenModel.MagicString magicString, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler textHandler, ref string text, ref global::System.Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] parts, ref string sqlCommand, ref string line, ref global::System.Linq.Expressions.ParameterExpression userParameter, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User> userList, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User currentUser, ref Guid guid, ref global::System.Exception firstException, ref global::System.Exception secondException, ref global::System.Exception thirdException, ref global::System.Runtime.CompilerServices.TaskAwaiter<bool> boolAwaiter, ref string email, ref global::System.Exception fourthException, ref global::System.Exception fifthException, ref global::SeldeTro.Main.tm machine)
            {
                // Negative state gives 154, and zero or positive gives 156.
                nextBlock = ((state < 0 ? 1 : 0) + -1) * -1 * 2 + 154;
            }

            /// <summary>
            /// Takes the database-context lock and runs the SQL text held in sqlCommand. sqlCommand
            /// must be set by an earlier step before this one runs.
            /// </summary>
            private static void FromBinaryMdFieldInfo(ref int nextBlock, ref int exitCode, ref int leaveTarget, global::System.Exception pendingException, ref int state, ref Main form, ref object scratch, ref global::System.Threading.Tasks.Task<global::System.Version> versionTask, ref global::System.Version version, ref int index, ref KaizenModel.MagicString magicString, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler textHandler, ref string text, ref global::System.Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] parts, ref string sqlCommand, ref string line, ref global::System.Linq.Expressions.ParameterExpression userParameter, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User> userList, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User currentUser, ref Guid guid, ref global::System.Exception firstException, ref global::System.Exception secondException, ref global::System.Exception thirdException, ref global::System.Runtime.CompilerServices.TaskAwaiter<bool> boolAwaiter, ref string email, ref global::System.Exception fourthException, ref global::System.Exception fifthException, ref global::SeldeTro.Main.tm machine)
            {
                // If this Enter succeeds but the SQL call below throws, lockTaken is already true,
                // so the release path can still unlock.
                Monitor.Enter(lockObject, ref lockTaken);
                // The parameter array is empty, so the text is sent as it stands with no values
                // bound to it. The count of affected rows that ExecuteSqlRaw returns is not kept.
                // Database errors propagate out of this step.
                Microsoft.EntityFrameworkCore.RelationalDatabaseFacadeExtensions.ExecuteSqlRaw(staticClassApplication.ucCustomDbContextObj.Database, sqlCommand, Array.Empty<object>());
                // Reached only when the command finished without throwing. It then writes the 429
                // and 314 pair.
                exitCode = 429;
                leaveTarget = 314;
            }

            /// <summary>
            /// Writes exitCode 429 with leaveTarget 69.
            /// </summary>
            private static void setSponsorshipTimeoutMathSymbol(ref int nextBlock, ref int exitCode, ref int leaveTarget, global::System.Exception pendingException, ref int state, ref Main form, ref object scratch, ref global::System.Threading.Tasks.Task<global::System.Version> versionTask, ref global::System.Version version, ref int index, ref KaizenModel.MagicString magicString, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler textHandler, ref string text, ref global::System.Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] parts, ref string sqlCommand, ref string line, ref global::System.Linq.Expressions.ParameterExpression userParameter, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User> userList, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User currentUser, ref Guid guid, ref global::System.Exception firstException, ref global::System.Exception secondException, ref global::System.Exception thirdException, ref global::System.Runtime.CompilerServices.TaskAwaiter<bool> boolAwaiter, ref string email, ref global::System.Exception fourthException, ref global::System.Exception fifthException, ref global::SeldeTro.Main.tm machine)
            {
                exitCode = 429;
                leaveTarget = 69;
            }

            /// <summary>
            /// Another release check, testing lockTaken before the path toward Monitor.Exit.
            /// </summary>
            private static void BrSThreadPriority(ref int nextBlock, ref int exitCode, ref int leaveTarget, global::System.Exception pendingException, ref int state, ref Main form, ref object scratch, ref global::System.Threading.Tasks.Task<global::System.Version> versionTask, ref global::System.Version version, ref int index, ref KaizenModel.MagicString magicString, ref global::System.Runtime.CompilerServices.DefaultInterpolatedStringHandler textHandler, ref string text, ref global::System.Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] parts, ref string sqlCommand, ref string line, ref global::System.Linq.Expressions.ParameterExpression userParameter, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User> userList, ref global::System.Collections.Generic.List<global::SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User currentUser, ref Guid guid, ref global::System.Exception firstException, ref global::System.Exception secondException, ref global::System.Exception thirdException, ref global::System.Runtime.CompilerServices.TaskAwaiter<bool> boolAwaiter, ref string email, ref global::System.Exception fourthException, ref global::System.Exception fifthException, ref global::SeldeTro.Main.tm machine)
            {
                // lockTaken true gives 332, and false gives 333.
                nextBlock = (lockTaken ? 0 : 1) * 1 + 332;
            }
        }
    }
}

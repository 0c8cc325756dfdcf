/*
 * Small helpers for OrgPolicyApplier: one-line wrappers over System.Linq.Expressions factories
 * (Parameter, Constant, Field, Property, Equal, Lambda), EF Core DbSet getters with
 * Add/RemoveRange, DTO field getters and setters, and step methods that share one long list of ref
 * parameters. The step methods in each family (ApplyDocument*, ResolveAppIds*, ApplyWipes*) take
 * identical parameter lists, so a caller can pass the same locals to each in turn. Each step does
 * its work by mutating those refs and writing integer codes into a, b or c. Every ApplyDocument*
 * step returns default, so their results travel only through the refs. ResolveAppIdsReturn is the
 * one step here that returns a real value, the dictionary held in e.
 */
using System;
using System.Collections.Concurrent;
using System.Text.Json;
using Microsoft.EntityFrameworkCore;

namespace SeldeTro.BusinessLogic.OrgPolicy
{
    public static partial class OrgPolicyApplier
    {
        /// <summary>
        /// Builds a ParameterExpression of type a named b. It is the lambda parameter that the
        /// Field and Property helpers and the typed predicate builders in this class can be
        /// combined with; the same instance must appear both in the body and in the Lambda
        /// parameter array.
        /// </summary>
        private static
            System.Linq.Expressions.ParameterExpression
            MakeParameter1(System.Type a, string b) =>
            System.Linq.Expressions.Expression.Parameter(a, b);

        /// <summary>
        /// b is assigned as given, so a null b clears the user's MinOneDayHour rather than leaving
        /// the old value.
        /// </summary>
        private static void SetMinOneDayHour(User a, int? b) => a.MinOneDayHour = b;

        /// <summary>
        /// Wraps body a and parameters b into a typed RandomPics predicate. Expression.Lambda
        /// throws ArgumentException when a is not of type bool or b does not hold exactly one
        /// parameter of type RandomPics.
        /// </summary>
        private static
            System.Linq.Expressions.Expression<System.Func<RandomPics, bool>>
            RandomPicsPredicate(System.Linq.Expressions.Expression a,
                        System.Linq.Expressions.ParameterExpression[] b) =>
            System.Linq.Expressions.Expression.Lambda<System.Func<RandomPics, bool>>(a, b);

        /// <summary>
        /// Plain getter for the allowance's executable name, in the shape expected by a Func
        /// selector.
        /// </summary>
        private static string GetAllowanceExeName(OrgAppAllowanceDto a) => a.exename;

        /// <summary>
        /// Getter for the category limit's categoryName, usable as a selector delegate.
        /// </summary>
        private static string GetCategoryLimitName(OrgCategoryLimitDto a) =>
            a.categoryName;

        /// <summary>
        /// Reads uid from the closure object, for example as the value for a constant in a built
        /// expression.
        /// </summary>
        private static int GetUid(UserIdClosure a) => a.uid;

        /// <summary>
        /// Turns a runtime type handle back into a Type, which can then be used as the type
        /// argument for MakeParameter or MakeConstant.
        /// </summary>
        private static Type TypeFromHandle1(System.RuntimeTypeHandle a) =>
            System.Type.GetTypeFromHandle(a);

        /// <summary>
        /// Copies the third busy window, index 2 of m.busy as read by IsolationLevelThis7, onto the
        /// user's dtThree busy fields. The pair is also kept in f. Besides f and the user, only a
        /// is written; b, c, d, e and g through l pass through untouched.
        /// </summary>
        private static void SetThirdDowntimeWindow(ref int a, ref int b, ref int c,
            ref (DateTime?, DateTime?) d, ref (DateTime?, DateTime?) e, ref (DateTime?, DateTime?) f,
            ref (DateTime?, DateTime?) g, ref (DateTime?, DateTime?) h, ref (DateTime?, DateTime?) i,
            ref (DateTime?, DateTime?) k, ref (DateTime?, DateTime?) l, OrgDowntimeDto m, User n)
        {
            (DateTime? Item1, DateTime? Item2) tuple = IsolationLevelThis7(m.busy, 2);
            // Storing the pair in ref f lets the caller read the same start and end after return
            // without a second lookup.
            f = tuple;
            // Either end may be null, since both tuple items are DateTime?; a null clears the
            // stored busy time.
            n.dtThreeStartBusy = f.Item1;
            n.dtThreeEndBusy = f.Item2;
            int num2;
            checked
            {
                int num;
                if (m == null)
                {
                    num = 0;
                }
                else
                {
                    num = 1;
                }

                // With m present, num is 1, so 1 * 1 + 195 = 196 is the code written to a. checked
                // makes any overflow throw, though these small sums stay in range.
                num2 = num * 1 + 195;
            }

            // a is the single integer this step reports back; the caller's b and c keep the values
            // it passed in.
            a = num2;
        }

        

        /// <summary>
        /// Hands back the dictionary held in e and resets b to 0. Dictionary is a reference type,
        /// so the caller gets the same instance, not a copy. None of the other refs or the context
        /// o is touched.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, int>
            ResolveAppIdsReturn(ref int a, ref int b, ref int c, System.Exception d,
                ref System.Collections.Generic.Dictionary<string, int> e,
                ref System.Collections.Generic.List<NewRunningApp>.Enumerator f, ref NewRunningApp g,
                ref System.Collections.Generic.IEnumerator<(string, string, string)> h,
                ref (string, string, string) i, ref object k, ref string l,
                ref ApplicationType m, ref NewRunningApp n, CustomDbContext o,
                System.Collections.Generic.IEnumerable<(string, string, string)> p)
        {
            // Taken before b changes, although the two are independent; the returned value is
            // exactly the current e.
            System.Collections.Generic.Dictionary<string, int> result = e;
            // 0 is the only code this step writes; a and c are left as they were.
            b = 0;
            return result;
        }

        /// <summary>
        /// Same shape as RandomPicsPredicate but for BlackList: Lambda checks that a is bool and
        /// that b holds exactly one BlackList parameter.
        /// </summary>
        private static System.Linq.Expressions.Expression<System.Func<BlackList, bool>>
            BlackListPredicate(System.Linq.Expressions.Expression a,
                System.Linq.Expressions.ParameterExpression[] b) =>
            System.Linq.Expressions.Expression.Lambda<System.Func<BlackList, bool>>(a, b);

        

        /// <summary>
        /// The collection expression creates a fresh empty list on each call, so no two callers
        /// share the instance.
        /// </summary>
        private static System.Collections.Generic.List<OrgAppLimitDto> NewAppLimitList() => [];

        /// <summary>
        /// Resolves a field handle to its FieldInfo, the input FieldAccess1 to FieldAccess3 need to
        /// build member access on a parameter or constant.
        /// </summary>
        private static System.Reflection.FieldInfo FieldFromHandle1(
            System.RuntimeFieldHandle a) => System.Reflection.FieldInfo.GetFieldFromHandle(a);

        /// <summary>
        /// Returns the DbSet itself; nothing is sent to the database until a LINQ query built on it
        /// is enumerated.
        /// </summary>
        private static
            Microsoft.EntityFrameworkCore.DbSet<ApplicationCategory>
            GetApplicationCategories(CustomDbContext a)
        {
            return a.ApplicationCategories;
        }

        /// <summary>
        /// Current is only meaningful after the caller's MoveNext on this same enumerator returned
        /// true; before that, or after the end, it holds default.
        /// </summary>
        private static
            OrgSiteDto
            CurrentSite(
                ref System.Collections.Generic.List<OrgSiteDto>.Enumerator a)
        {
            // The ref local aliases the caller's struct enumerator instead of copying it, so the
            // value read is the one at the caller's position.
            ref var l = ref a;
            return l.Current;
        }

        /// <summary>
        /// Add only begins tracking b in the Added state; the row is inserted on the next
        /// SaveChanges of that context.
        /// </summary>
        private static
            Microsoft.EntityFrameworkCore.ChangeTracking.EntityEntry<AppUserDurationLimit>
            AddAppDurationLimit(Microsoft.EntityFrameworkCore.DbSet<AppUserDurationLimit> a,
                AppUserDurationLimit b) =>
            a.Add(b);

        /// <summary>
        /// Getter for the web category DTO's produCategory field.
        /// </summary>
        private static string GetWebCategoryName(OrgWebCategoryDto a) =>
            a.produCategory;

        /// <summary>
        /// Expression.Field over instance expression a; a field on a type other than a's throws
        /// ArgumentException.
        /// </summary>
        private static
            System.Linq.Expressions.MemberExpression
            FieldAccess1(System.Linq.Expressions.Expression a,
                System.Reflection.FieldInfo b) => System.Linq.Expressions.Expression.Field(a, b);

        /// <summary>
        /// RemoveRange marks each entity in b as Deleted; the rows are deleted on the next
        /// SaveChanges.
        /// </summary>
        private static void RemoveAppDurationLimits(Microsoft.EntityFrameworkCore.DbSet<AppUserDurationLimit> a,
            System.Collections.Generic.IEnumerable<AppUserDurationLimit> b) => a.RemoveRange(b);

        /// <summary>
        /// Disposes through ref, so it is the caller's own struct enumerator that gets disposed
        /// rather than a copy.
        /// </summary>
        private static
            void
            DisposeAllowanceEnumerator(ref System.Collections.Generic.List<OrgAppAllowanceDto>.Enumerator
                a) =>
            a.Dispose();

        /// <summary>
        /// Copies the second busy window, index 1 of m.busy, into e and onto the user's dtTwo busy
        /// fields, then writes a code into a. It works the same way as SetThirdDowntimeWindow but
        /// with a different tuple slot and code.
        /// </summary>
        private static
            void
            SetSecondDowntimeWindow(ref int a, ref int b, ref int c,
                ref (DateTime?, DateTime?) d, ref (DateTime?, DateTime?) e, ref (DateTime?, DateTime?) f,
                ref (DateTime?, DateTime?) g, ref (DateTime?, DateTime?) h, ref (DateTime?, DateTime?) i,
                ref (DateTime?, DateTime?) k, ref (DateTime?, DateTime?) l, OrgDowntimeDto m, User n)
        {
            (DateTime? Item1, DateTime? Item2) tuple = IsolationLevelThis7(m.busy, 1);
            // e keeps the pair for the caller, just as f does for the third window.
            e = tuple;
            n.dtTwoStartBusy = e.Item1;
            n.dtTwoEndBusy = e.Item2;
            int num;
            checked
            {
                if (m == null)
                {
                    num = 0;
                }
                else
                {
                    num = 1;
                }

                // With m present, num is 1, so a becomes 1 * 1 + 193 = 194, two below the
                // third-window code.
                int num2 = (num * 1 + 193);
                a = num2;
            }
        }

        /// <summary>
        /// Replaces the whole webCategories list on the user DTO with a; it does not merge into the
        /// old one.
        /// </summary>
        private static void SetWebCategories(OrgUserDto uDto, System.Collections.Generic.List<OrgWebCategoryDto> a) =>
            uDto.webCategories = a;

        /// <summary>
        /// Replaces siteWhitelist with b; later changes to b are visible through the DTO because
        /// the list is shared.
        /// </summary>
        private static void SetSiteWhitelist(OrgUserDto a, System.Collections.Generic.List<OrgSiteDto> b) =>
            a.siteWhitelist = b;

        /// <summary>
        /// Sets the category name on an entity that AddCategoryDurationLimit can then track.
        /// </summary>
        private static void SetCategoryLimitName(CategoryDurationLimit a, string b) =>
            a.CategoryName = b;

        /// <summary>
        /// Typed constant: b fixes the expression type, so a null a still gets a usable type.
        /// Constant throws ArgumentException when a is not assignable to b, or when a is null and b
        /// is a non-nullable value type.
        /// </summary>
        private static
            System.Linq.Expressions.ConstantExpression
            MakeConstant1(object a, System.Type b) => System.Linq.Expressions.Expression.Constant(a, b);

        /// <summary>
        /// Takes a property accessor MethodInfo, not a PropertyInfo; Expression.Property finds the
        /// property that owns that getter and builds access on a.
        /// </summary>
        private static System.Linq.Expressions.MemberExpression
            PropertyAccess1(System.Linq.Expressions.Expression a,
                System.Reflection.MethodInfo b) => System.Linq.Expressions.Expression.Property(a, b);

        private static
            OrgPolicyApplier.ApplyOutcome
            ApplyDocumentDeleteUser(ref int a, ref int b, ref int c, System.Exception d,
                ref OrgPolicyApplier.ApplyOutcome e, ref string f, ref OrgPolicyApplier.LoggedUserClosure g,
                ref object h, ref bool i, ref CustomDbContext k,
                ref System.Collections.Generic.Dictionary<string, int> l,
                ref System.Collections.Generic.List<User> m,
                ref System.Collections.Generic.Dictionary<string, User> n,
                ref System.Collections.Generic.HashSet<string> o,
                ref System.Collections.Generic.List<OrgUserDto>.Enumerator p, ref OrgUserDto q,
                ref User r, ref object s, ref System.Nullable<System.DateTime> t,
                ref System.DateTime u, ref System.DateTime v, ref string w, ref int x,
                ref System.Collections.Generic.List<User>.Enumerator y, ref User @as,
                ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler at,
                ref loggedUser bg, ref System.Exception bi,
                ref System.Collections.Generic.List<OrgCategoryPolicyDto>.Enumerator by,
                ref OrgCategoryPolicyDto cb, ref ItemCategory ct,
                ref System.Collections.Generic.List<OrgAppPolicyDto>.Enumerator cu,
                ref OrgAppPolicyDto cx,
                ref System.Collections.Generic.List<OrgWebsiteCategoryOverrideDto>.Enumerator cy,
                ref OrgWebsiteCategoryOverrideDto db,
                ref System.Collections.Generic.List<OrgHolidayCalendarDto>.Enumerator dd,
                ref OrgHolidayCalendarDto @do, ref System.DateTime dt, ref System.Exception en,
                ref System.Collections.Generic.List<OrgViewGrantDto>.Enumerator ev,
                ref OrgViewGrantDto ex, ref System.Collections.Generic.IEnumerator<string> fd,
                ref string fg, ref System.Exception fl, ref System.Exception fn,
                ref System.Exception hi, ref string id, ref System.Exception @if,
                ref System.Exception @in, OrgPolicyDocument ip)
        {
            // Runs before Users.Remove, so it receives the Id while @as is still an ordinary
            // tracked user.
            DeleteUserDeep(k, @as.Id);
            k.Users.Remove(@as);
            // e is passed by ref, so the increment lands in the caller's outcome whether
            // ApplyOutcome is a class or a struct.
            e.Deleted++;
            int num2;
            // String == compares by value. A SyncId equal to f gives 0 * 1 + 29 = 29. Any other
            // SyncId, including null against a non-null f, gives 30.
            if (@as.SyncId == f)
            {
                num2 = 0;
            }
            else
            {
                num2 = 1;
            }

            int num = num2 * 1 + 29;
            a = num;
            // The outcome travels back through e; the return value carries nothing.
            return default;
        }

        

        

        /// <summary>
        /// Getter for the limit DTO's durationSelectedText.
        /// </summary>
        private static string GetDurationSelectedText(OrgAppLimitDto a) => a.durationSelectedText;

        /// <summary>
        /// Returns the DbSet for visited URLs, the source that WhereUrlVisited narrows.
        /// </summary>
        private static
            Microsoft.EntityFrameworkCore.DbSet<UrlVisitedList>
            GetUrlVisitedLists(CustomDbContext a) => a.UrlVisitedLists;

        /// <summary>
        /// Returns MethodBase; the PropertyAccess helpers take MethodInfo, so a result from here
        /// must be cast before it is passed to them.
        /// </summary>
        private static System.Reflection.MethodBase MethodFromHandle1(
            System.RuntimeMethodHandle a) => System.Reflection.MethodBase.GetMethodFromHandle(a);

        

        /// <summary>
        /// Expression.Equal needs matching operand types. For example, an int? member against an
        /// int constant throws InvalidOperationException unless one side is converted first.
        /// </summary>
        private static
            System.Linq.Expressions.BinaryExpression
            MakeEqual1(System.Linq.Expressions.Expression a, System.Linq.Expressions.Expression b) =>
            System.Linq.Expressions.Expression.Equal(a, b);

        /// <summary>
        /// Identical to MakeEqual1; the same operand-type rule applies.
        /// </summary>
        private static
            System.Linq.Expressions.BinaryExpression
            MakeEqual2(System.Linq.Expressions.Expression a, System.Linq.Expressions.Expression b) =>
            System.Linq.Expressions.Expression.Equal(a, b);

        /// <summary>
        /// Writes only b = 4 and returns default. The dictionary in e is left as it is, unlike
        /// ResolveAppIdsReturn, which hands it back.
        /// </summary>
        private static
            System.Collections.Generic.Dictionary<string, int>
            ResolveAppIdsStep(ref int a, ref int b, ref int c, System.Exception d,
                ref System.Collections.Generic.Dictionary<string, int> e,
                ref System.Collections.Generic.List<NewRunningApp>.Enumerator f, ref NewRunningApp g,
                ref System.Collections.Generic.IEnumerator<(string, string, string)> h,
                ref (string, string, string) i, ref object k, ref string l,
                ref ApplicationType m, ref NewRunningApp n, CustomDbContext o,
                System.Collections.Generic.IEnumerable<(string, string, string)> p)
        {
            b = 4;
            return default;
        }

        /// <summary>
        /// Same ref-based read of Current as CurrentSite, here for app groups; it is valid only
        /// after a successful MoveNext.
        /// </summary>
        private static OrgAppGroupDto CurrentAppGroup(
            ref System.Collections.Generic.List<OrgAppGroupDto>.Enumerator a)
        {
            // Aliases the caller's enumerator rather than copying the struct.
            ref var l = ref a;
            return l.Current;
        }

        

        /// <summary>
        /// Property access from a getter MethodInfo, as in PropertyAccess1.
        /// </summary>
        private static
            System.Linq.Expressions.MemberExpression
            PropertyAccess2(System.Linq.Expressions.Expression a,
                System.Reflection.MethodInfo b) => System.Linq.Expressions.Expression.Property(a, b);

        /// <summary>
        /// Writes b = 5 and c = 187 and nothing else; the wipe list r, the context s and the
        /// outcome t are not read here.
        /// </summary>
        private static
            void
            ApplyWipesStep(ref int a, ref int b, ref int c, System.Exception d, ref string e,
                ref System.Collections.Generic.List<OrgWipeDirectiveDto>.Enumerator f,
                ref OrgPolicyApplier.WipeDirectiveClosure g, ref object h, ref System.Linq.Expressions.ParameterExpression i,
                ref ao<int, string> k, ref int l, ref DateTime m, ref int n, ref int o,
                ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler p,
                ref System.Exception q,
                System.Collections.Generic.List<OrgWipeDirectiveDto> r, CustomDbContext s,
                OrgPolicyApplier.ApplyOutcome t)
        {
            b = 5;
            checked
            {
                c = 187;
            }
        }

        /// <summary>
        /// Enumerable.Select is lazy: b runs for each limit only as the result is enumerated, and
        /// runs again on every new enumeration.
        /// </summary>
        private static
            System.Collections.Generic.IEnumerable<(string, string, string)>
            SelectAppLimits(System.Collections.Generic.IEnumerable<OrgAppLimitDto> a,
                Func<OrgAppLimitDto, (string, string, string)> b) => System.Linq.Enumerable.Select(a, b);

        /// <summary>
        /// Field access, as in FieldAccess1.
        /// </summary>
        private static
            System.Linq.Expressions.MemberExpression
            FieldAccess2(System.Linq.Expressions.Expression a,
                System.Reflection.FieldInfo b) => System.Linq.Expressions.Expression.Field(a, b);

        /// <summary>
        /// Takes the tuple at h's current position, normalises and trims its first item into l,
        /// then sets a according to whether the trimmed name is empty. Only a, i, k and l change.
        /// </summary>
        private static System.Collections.Generic.Dictionary<string, int>
            ResolveAppIdsTrimName(ref int a, ref int b, ref int c, System.Exception d,
                ref System.Collections.Generic.Dictionary<string, int> e,
                ref System.Collections.Generic.List<NewRunningApp>.Enumerator f, ref NewRunningApp g,
                ref System.Collections.Generic.IEnumerator<(string, string, string)> h,
                ref (string, string, string) i, ref object k, ref string l,
                ref ApplicationType m, ref NewRunningApp n, CustomDbContext o,
                System.Collections.Generic.IEnumerable<(string, string, string)> p)
        {
            // h must already have been advanced by the caller; reading Current does not move it.
            ref var q = ref h;
            // i keeps the whole tuple for the caller, not just the name.
            i = q.Current;
            string str = i.Item1;
            // A null first item becomes a zero-length string built from an empty char array, so
            // the Trim below never meets null; the array is also stored in k.
            if (str == null)
            {
                char[] array = new char[0];
                k = array;
                str = new string(array);
            }

            checked
            {
                // Trim strips leading and trailing whitespace, so a name of only spaces ends up
                // with length 0 and is treated like a missing one.
                string text = str.Trim();
                l = text;
                int num2;
                if (l.Length != 0)
                {
                    num2 = 0;
                }
                else
                {
                    num2 = 1;
                }

                // A non-empty name gives 0 * 2 + 134 = 134; an empty one gives 1 * 2 + 134 = 136.
                int num = num2 * 2 + 134;
                a = num;
            }

            // The return value is unused; results go out through a, i, k and l.
            return default;
        }

        /// <summary>
        /// Same as MethodFromHandle1; the result is a MethodBase.
        /// </summary>
        private static System.Reflection.MethodBase
            MethodFromHandle2(System.RuntimeMethodHandle a) =>
            System.Reflection.MethodBase.GetMethodFromHandle(a);

        /// <summary>
        /// Property access from a getter MethodInfo.
        /// </summary>
        private static
            System.Linq.Expressions.MemberExpression
            PropertyAccess3(System.Linq.Expressions.Expression a,
                System.Reflection.MethodInfo b) => System.Linq.Expressions.Expression.Property(a, b);

        /// <summary>
        /// Writes b = 126 and c = 91 and returns default; none of the other refs, nor the document
        /// ip, changes.
        /// </summary>
        private static
            OrgPolicyApplier.ApplyOutcome
            ApplyDocumentStep91(ref int a, ref int b, ref int c,
                System.Exception d, ref OrgPolicyApplier.ApplyOutcome e, ref string f,
                ref OrgPolicyApplier.LoggedUserClosure g, ref object h, ref bool i, ref CustomDbContext k,
                ref System.Collections.Generic.Dictionary<string, int> l,
                ref System.Collections.Generic.List<User> m,
                ref System.Collections.Generic.Dictionary<string, User> n,
                ref System.Collections.Generic.HashSet<string> o,
                ref System.Collections.Generic.List<OrgUserDto>.Enumerator p, ref OrgUserDto q,
                ref User r, ref object s, ref System.Nullable<System.DateTime> t,
                ref System.DateTime u, ref System.DateTime v, ref string w, ref int x,
                ref System.Collections.Generic.List<User>.Enumerator y, ref User @as,
                ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler at,
                ref loggedUser bg, ref System.Exception bi,
                ref System.Collections.Generic.List<OrgCategoryPolicyDto>.Enumerator by,
                ref OrgCategoryPolicyDto cb, ref ItemCategory ct,
                ref System.Collections.Generic.List<OrgAppPolicyDto>.Enumerator cu,
                ref OrgAppPolicyDto cx,
                ref System.Collections.Generic.List<OrgWebsiteCategoryOverrideDto>.Enumerator cy,
                ref OrgWebsiteCategoryOverrideDto db,
                ref System.Collections.Generic.List<OrgHolidayCalendarDto>.Enumerator dd,
                ref OrgHolidayCalendarDto @do, ref System.DateTime dt, ref System.Exception en,
                ref System.Collections.Generic.List<OrgViewGrantDto>.Enumerator ev,
                ref OrgViewGrantDto ex, ref System.Collections.Generic.IEnumerator<string> fd,
                ref string fg, ref System.Exception fl, ref System.Exception fn,
                ref System.Exception hi, ref string id, ref System.Exception @if,
                ref System.Exception @in, OrgPolicyDocument ip)
        {
            b = 126;
            checked
            {
                // checked has no effect on a constant store; 91 is simply written to c.
                c = (91);
            }

            return default;
        }

        /// <summary>
        /// Reads the machine id from OrgPolicyHttp into e, then writes b = 5 and c = 158. b matches
        /// ApplyWipesStep while c differs, so c is what tells these two steps apart.
        /// </summary>
        private static
            void
            ApplyWipesReadMachineId(ref int a, ref int b, ref int c, System.Exception d, ref string e,
                ref System.Collections.Generic.List<OrgWipeDirectiveDto>.Enumerator f,
                ref OrgPolicyApplier.WipeDirectiveClosure g, ref object h, ref System.Linq.Expressions.ParameterExpression i,
                ref ao<int, string> k, ref int l, ref DateTime m, ref int n, ref int o,
                ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler p,
                ref System.Exception q,
                System.Collections.Generic.List<OrgWipeDirectiveDto> r, CustomDbContext s,
                OrgPolicyApplier.ApplyOutcome t)
        {
            // Kept in ref e so later code using the same locals can read the id without calling
            // MachineId again.
            string machineId = OrgPolicyHttp.MachineId();
            e = machineId;
            b = 5;
            c = 158;
        }

        

        /// <summary>
        /// Typed constant; the same assignability rules as MakeConstant1 apply.
        /// </summary>
        private static
            System.Linq.Expressions.ConstantExpression
            MakeConstant3(object a, System.Type b) => System.Linq.Expressions.Expression.Constant(a, b);

        

        /// <summary>
        /// Marks each day-wise detail row in b as Deleted; the removal takes effect on the next
        /// SaveChanges.
        /// </summary>
        private static void RemoveDayWiseFullDetails(
            Microsoft.EntityFrameworkCore.DbSet<AppUserCurrentUsageDayWiseFullDetails> a,
            System.Collections.Generic.IEnumerable<AppUserCurrentUsageDayWiseFullDetails> b) => a.RemoveRange(b);

        

        /// <summary>
        /// Sets urlExcluded on a whitelist entity.
        /// </summary>
        private static void SetUrlExcluded(WhiteList a, string b) => a.urlExcluded = b;

        

        /// <summary>
        /// Writes b = 126 and c = 114 and returns default. It shares b with ApplyDocumentStep91 but
        /// differs in c; all other refs pass through.
        /// </summary>
        private static OrgPolicyApplier.ApplyOutcome ApplyDocumentStep114(ref int a, ref int b, ref int c,
            System.Exception d, ref OrgPolicyApplier.ApplyOutcome e, ref string f,
            ref OrgPolicyApplier.LoggedUserClosure g, ref object h, ref bool i, ref CustomDbContext k,
            ref System.Collections.Generic.Dictionary<string, int> l,
            ref System.Collections.Generic.List<User> m,
            ref System.Collections.Generic.Dictionary<string, User> n,
            ref System.Collections.Generic.HashSet<string> o,
            ref System.Collections.Generic.List<OrgUserDto>.Enumerator p, ref OrgUserDto q, ref User r,
            ref object s, ref System.Nullable<System.DateTime> t, ref System.DateTime u,
            ref System.DateTime v, ref string w, ref int x,
            ref System.Collections.Generic.List<User>.Enumerator y, ref User @as,
            ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler at,
            ref loggedUser bg, ref System.Exception bi,
            ref System.Collections.Generic.List<OrgCategoryPolicyDto>.Enumerator by,
            ref OrgCategoryPolicyDto cb, ref ItemCategory ct,
            ref System.Collections.Generic.List<OrgAppPolicyDto>.Enumerator cu,
            ref OrgAppPolicyDto cx,
            ref System.Collections.Generic.List<OrgWebsiteCategoryOverrideDto>.Enumerator cy,
            ref OrgWebsiteCategoryOverrideDto db,
            ref System.Collections.Generic.List<OrgHolidayCalendarDto>.Enumerator dd,
            ref OrgHolidayCalendarDto @do, ref System.DateTime dt, ref System.Exception en,
            ref System.Collections.Generic.List<OrgViewGrantDto>.Enumerator ev,
            ref OrgViewGrantDto ex, ref System.Collections.Generic.IEnumerator<string> fd,
            ref string fg, ref System.Exception fl, ref System.Exception fn, ref System.Exception hi,
            ref string id, ref System.Exception @if, ref System.Exception @in, OrgPolicyDocument ip)
        {
            b = 126;
            c = 114;
            ApplyOutcome applyOut = default;
            return applyOut;
        }

        /// <summary>
        /// Queryable.Where adds b to the expression tree. EF Core translates it when the query
        /// runs, so b must use only members EF can translate.
        /// </summary>
        private static System.Linq.IQueryable<UrlVisitedList> WhereUrlVisited(
            System.Linq.IQueryable<UrlVisitedList> a,
            System.Linq.Expressions.Expression<System.Func<UrlVisitedList, bool>> b) =>
            System.Linq.Queryable.Where(a, b);

        /// <summary>
        /// Typed constant; the same rules as MakeConstant1 apply.
        /// </summary>
        private static
            System.Linq.Expressions.ConstantExpression
            MakeConstant4(object a, System.Type b) => System.Linq.Expressions.Expression.Constant(a, b);

        /// <summary>
        /// Parameter factory, as in MakeParameter1.
        /// </summary>
        private static
            System.Linq.Expressions.ParameterExpression
            MakeParameter5(System.Type a, string b) =>
            System.Linq.Expressions.Expression.Parameter(a, b);

        /// <summary>
        /// Builds a WebsiteCategoryProd predicate; Lambda checks that a is bool and that b holds
        /// one parameter of that type.
        /// </summary>
        private static System.Linq.Expressions.Expression<System.Func<WebsiteCategoryProd, bool>>
            WebsiteCategoryPredicate(System.Linq.Expressions.Expression a,
                System.Linq.Expressions.ParameterExpression[] b) =>
            System.Linq.Expressions.Expression.Lambda<System.Func<WebsiteCategoryProd, bool>>(a, b);

        /// <summary>
        /// Equal with matching operand types required, as in MakeEqual1.
        /// </summary>
        private static
            System.Linq.Expressions.BinaryExpression
            MakeEqual3(System.Linq.Expressions.Expression a, System.Linq.Expressions.Expression b) =>
            System.Linq.Expressions.Expression.Equal(a, b);

        /// <summary>
        /// DbSet of day-wise usage rows, the source narrowed by WhereUsageDayWise.
        /// </summary>
        private static
            Microsoft.EntityFrameworkCore.DbSet<AppUserCurrentUsageDayWise>
            GetUsageDayWises(CustomDbContext a) => a.AppUserCurrentUsageDayWises;

        /// <summary>
        /// Sets Domain on a website category entity.
        /// </summary>
        private static void SetWebsiteDomain(WebsiteCategoryProd a, string b) => a.Domain = b;

        /// <summary>
        /// Stops tracking every entity in the context. Adds and removals not yet saved are dropped,
        /// so SaveChanges must run first if they should persist.
        /// </summary>
        private static void ClearChangeTracker(
            Microsoft.EntityFrameworkCore.ChangeTracking.ChangeTracker a) => a.Clear();

        /// <summary>
        /// Composes b into the day-wise usage query; nothing runs until it is enumerated.
        /// </summary>
        private static System.Linq.IQueryable<AppUserCurrentUsageDayWise> WhereUsageDayWise(
            System.Linq.IQueryable<AppUserCurrentUsageDayWise> a,
            System.Linq.Expressions.Expression<System.Func<AppUserCurrentUsageDayWise, bool>> b) =>
            System.Linq.Queryable.Where(a, b);

        /// <summary>
        /// Starts tracking b as Added; it is inserted at the next SaveChanges.
        /// </summary>
        private static
            Microsoft.EntityFrameworkCore.ChangeTracking.EntityEntry<CategoryDurationLimit>
            AddCategoryDurationLimit(Microsoft.EntityFrameworkCore.DbSet<CategoryDurationLimit> a,
                CategoryDurationLimit b) =>
            a.Add(b);

        /// <summary>
        /// Property access from a getter MethodInfo.
        /// </summary>
        private static
            System.Linq.Expressions.MemberExpression
            PropertyAccess4(System.Linq.Expressions.Expression a,
                System.Reflection.MethodInfo b) => System.Linq.Expressions.Expression.Property(a, b);

        /// <summary>
        /// Checks the shared static staticClassApplication.loggedUserObj and records the result in
        /// a. No ref other than a changes, and the return is default.
        /// </summary>
        private static OrgPolicyApplier.ApplyOutcome ApplyDocumentCheckLoggedUser(ref int a, ref int b,
            ref int c, System.Exception d, ref OrgPolicyApplier.ApplyOutcome e, ref string f,
            ref OrgPolicyApplier.LoggedUserClosure g, ref object h, ref bool i, ref CustomDbContext k,
            ref System.Collections.Generic.Dictionary<string, int> l,
            ref System.Collections.Generic.List<User> m,
            ref System.Collections.Generic.Dictionary<string, User> n,
            ref System.Collections.Generic.HashSet<string> o,
            ref System.Collections.Generic.List<OrgUserDto>.Enumerator p, ref OrgUserDto q, ref User r,
            ref object s, ref System.Nullable<System.DateTime> t, ref System.DateTime u,
            ref System.DateTime v, ref string w, ref int x,
            ref System.Collections.Generic.List<User>.Enumerator y, ref User @as,
            ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler at,
            ref loggedUser bg, ref System.Exception bi,
            ref System.Collections.Generic.List<OrgCategoryPolicyDto>.Enumerator by,
            ref OrgCategoryPolicyDto cb, ref ItemCategory ct,
            ref System.Collections.Generic.List<OrgAppPolicyDto>.Enumerator cu,
            ref OrgAppPolicyDto cx,
            ref System.Collections.Generic.List<OrgWebsiteCategoryOverrideDto>.Enumerator cy,
            ref OrgWebsiteCategoryOverrideDto db,
            ref System.Collections.Generic.List<OrgHolidayCalendarDto>.Enumerator dd,
            ref OrgHolidayCalendarDto @do, ref System.DateTime dt, ref System.Exception en,
            ref System.Collections.Generic.List<OrgViewGrantDto>.Enumerator ev,
            ref OrgViewGrantDto ex, ref System.Collections.Generic.IEnumerator<string> fd,
            ref string fg, ref System.Exception fl, ref System.Exception fn, ref System.Exception hi,
            ref string id, ref System.Exception @if, ref System.Exception @in, OrgPolicyDocument ip)
        {
            int num2;
            if (staticClassApplication.loggedUserObj != null)
            {
                num2 = 0;
            }
            else
            {
                num2 = 1;
            }

            // A set loggedUserObj gives 0 * 1 + 39 = 39; a null one gives 40.
            int num = num2 * 1 + 39;
            a = num;
            ApplyOutcome applyOut = default;
            return applyOut;
        }

        /// <summary>
        /// True for null and for length 0; text of only whitespace counts as non-empty.
        /// </summary>
        private static bool IsNullOrEmptyText(string a) => string.IsNullOrEmpty(a);

        /// <summary>
        /// Property access from a getter MethodInfo.
        /// </summary>
        private static
            System.Linq.Expressions.MemberExpression
            PropertyAccess5(System.Linq.Expressions.Expression a,
                System.Reflection.MethodInfo b) => System.Linq.Expressions.Expression.Property(a, b);

        /// <summary>
        /// Getter for the rules DTO's appAllowances list.
        /// </summary>
        private static System.Collections.Generic.List<OrgAppAllowanceDto> GetAppAllowances(
            OrgUserRulesDto a) => a.appAllowances;

        /// <summary>
        /// Field access, as in FieldAccess1.
        /// </summary>
        private static
            System.Linq.Expressions.MemberExpression
            FieldAccess3(System.Linq.Expressions.Expression a,
                System.Reflection.FieldInfo b) => System.Linq.Expressions.Expression.Field(a, b);

        

        /// <summary>
        /// Property access from a getter MethodInfo.
        /// </summary>
        private static
            System.Linq.Expressions.MemberExpression
            PropertyAccess6(System.Linq.Expressions.Expression a,
                System.Reflection.MethodInfo b) => System.Linq.Expressions.Expression.Property(a, b);

        /// <summary>
        /// pending holds the document ip, so a is 3 when a document is present and 3 + 1 = 4 when
        /// it is null.
        /// </summary>
        private static OrgPolicyApplier.ApplyOutcome ApplyDocumentNullCheck(ref int a, ref int b,
            ref int c, System.Exception d, ref OrgPolicyApplier.ApplyOutcome e, ref string f,
            ref OrgPolicyApplier.LoggedUserClosure g, ref object h, ref bool i, ref CustomDbContext k,
            ref System.Collections.Generic.Dictionary<string, int> l,
            ref System.Collections.Generic.List<User> m,
            ref System.Collections.Generic.Dictionary<string, User> n,
            ref System.Collections.Generic.HashSet<string> o,
            ref System.Collections.Generic.List<OrgUserDto>.Enumerator p, ref OrgUserDto q, ref User r,
            ref object s, ref System.Nullable<System.DateTime> t, ref System.DateTime u,
            ref System.DateTime v, ref string w, ref int x,
            ref System.Collections.Generic.List<User>.Enumerator y, ref User @as,
            ref System.Runtime.CompilerServices.DefaultInterpolatedStringHandler at,
            ref loggedUser bg, ref System.Exception bi,
            ref System.Collections.Generic.List<OrgCategoryPolicyDto>.Enumerator by,
            ref OrgCategoryPolicyDto cb, ref ItemCategory ct,
            ref System.Collections.Generic.List<OrgAppPolicyDto>.Enumerator cu,
            ref OrgAppPolicyDto cx,
            ref System.Collections.Generic.List<OrgWebsiteCategoryOverrideDto>.Enumerator cy,
            ref OrgWebsiteCategoryOverrideDto db,
            ref System.Collections.Generic.List<OrgHolidayCalendarDto>.Enumerator dd,
            ref OrgHolidayCalendarDto @do, ref System.DateTime dt, ref System.Exception en,
            ref System.Collections.Generic.List<OrgViewGrantDto>.Enumerator ev,
            ref OrgViewGrantDto ex, ref System.Collections.Generic.IEnumerator<string> fd,
            ref string fg, ref System.Exception fl, ref System.Exception fn, ref System.Exception hi,
            ref string id, ref System.Exception @if, ref System.Exception @in, OrgPolicyDocument ip)
        {
            // ip is viewed as object only for the reference null test; nothing else in this step
            // reads it.
            object pending = ip;
            int num2;
            if (pending != null)
            {
                num2 = 0;
            }
            else
            {
                num2 = 1;
            }

            int num = num2 * 1 + 3;
            a = num;
            ApplyOutcome applyOut = default;
            return applyOut;
        }

        /// <summary>
        /// Taken by ref but only read; HasValue is false for a null DateTime?.
        /// </summary>
        private static bool
            HasDateValue(ref System.Nullable<System.DateTime> a) =>
            a.HasValue;

        /// <summary>
        /// Typed constant; the same rules as MakeConstant1 apply.
        /// </summary>
        private static
            System.Linq.Expressions.ConstantExpression
            MakeConstant5(object a, System.Type b) => System.Linq.Expressions.Expression.Constant(a, b);

        /// <summary>
        /// Same handle-to-Type conversion as TypeFromHandle1.
        /// </summary>
        private static Type TypeFromHandle7(System.RuntimeTypeHandle a) =>
            System.Type.GetTypeFromHandle(a);
    }
}

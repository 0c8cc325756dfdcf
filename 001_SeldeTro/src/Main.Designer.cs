using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using SeldeTro.Utility;

namespace SeldeTro
{

    public partial class Main : System.Windows.Forms.Form
    {

        [StructLayout(LayoutKind.Auto)] private partial struct tm : IAsyncStateMachine
        {
            private static void getProductAccessDeniedCallback(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                jumpKind = 428;
            }


            private static void SuppressFlowGetRefTypeOfImplType(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                jumpKind = 429;
                jumpTarget = 195;
            }

            private static void DebuggerBrowsableAttributeOptionalCalendars(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                Monitor.Exit(lockObject);
                jumpKind = 428;
            }

            private static void ShortDatePatternSETDEFAULTVALUES(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                int offset;
                if (lockTaken)
                {
                    offset = 0;
                }
                else
                {
                    offset = 1;
                }
                nextState = offset * 1 + 74;
            }

            private static void SystemAclAutoInheritRequiredRemovable(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                jumpKind = 428;
            }

            private static void VTSTREAMEDOBJECTIncludeInstalled(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                nextState = ((asyncState < 0 ? 1 : 0) + -1) * -1 * 2 + 229;
            }
            private static void CommonDesktopDirectoryDWord(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                staticClassApplication._ipTrackingService = new IpTrackingService(null);
                int offset;
                if (staticClassApplication.DebugOn)
                {
                    offset = 0;
                }
                else
                {
                    offset = 1;
                }
                nextState = offset * 1 + 33;
            }

            private static void BeginExceptionBlockActivationTypeName(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                version = new Version(1, 0, 0, 0);

                jumpKind = 429;
                jumpTarget = 13;
            }

            private static void IntegerCMSSECTIONIDCOMREDIRECTIONSECTION(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                jumpKind = 429;
                jumpTarget = 243;
            }

            private static void InterfaceImplementedInVersionAttributesyskind(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                jumpKind = 429;
                jumpTarget = 159;
            }

            private static void NumberDecimalSeparatorReadCache(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                lockObject =  staticClassApplication.ucCustomDbContextObjLock;
                lockTaken = false;
                nextState = 134;
            }

            private static void setCurrentPrincipalgetStringSection(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                jumpKind = 428;
            }

            private static void IMethodCallMessageTasks(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                jumpKind = 429;
                jumpTarget = 150;
            }

            private static void MathSetCachePath(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                nextState = ((asyncState < 0 ? 1 : 0) + -1) * -1 * 2 + 399;
            }

            private static void getIsBrowserSaveTypeNameNative(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                nextState = ((asyncState < 0 ? 1 : 0) + -1) * -1 * 2 + 100;
            }

            private static void VARFLAGFSOURCEcbSize(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                jumpKind = 429;
                jumpTarget = 204;
            }

            private static void getIgnorePersistedDecisionEqual(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                form.CheckAndTrackIp();
                int offset;
                if (staticClassApplication.DebugOn)
                {
                    offset = 0;
                }
                else
                {
                    offset = 1;
                }
                nextState = offset * 1 + 37;
            }

            private static void etwLogTypeLibFuncFlags(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                jumpKind = 429;
                jumpTarget = 316;
            }

            private static void AuthorizationRulesetBindingRedirects(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                nextState = ((asyncState < 0 ? 1 : 0) + -1) * -1 * 2 + 82;
            }

            private static void getArgumentslcid(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                jumpKind = 429;
                jumpTarget = 288;
            }

            private static void ConstructorgetRegistryRights(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                jumpKind = 428;
            }

            private static void DateTimeTokenSystemLazyDebugView(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                Monitor.Exit(lockObject);
                jumpKind = 428;
            }

            private static void GetBytesEncodedArrayType(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                nextState = ((asyncState < 0 ? 1 : 0) + -1) * -1 * 2 + 311;
            }

            private static void TablesDaylightDate(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                int offset;
                if (lockTaken)
                {
                    offset = 0;
                }
                else
                {
                    offset = 1;
                }
                nextState = offset * 1 + 155;
            }

            private static void getItemsActor(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                jumpKind = 429;
                jumpTarget = 225;
            }

            private static void OrdinalIgnoreCasesetParameter(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                nextState = 169;
            }

            private static void getIsCompliantCmsUtils(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                lockObject =  staticClassApplication.ucCustomDbContextObjLock;
                lockTaken = false;
                nextState = 272;
            }

            private static void IStateManagerUrtUser(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                nextState = 70;
            }

            private static void ISoapMessageSize(ref int nextState, ref int jumpKind, ref int jumpTarget, Exception exception, ref int asyncState, ref Main form, ref Object stateObject, ref Task<Version> versionTask, ref Version version, ref int releaseIndex, ref KaizenModel.MagicString magicString, ref DefaultInterpolatedStringHandler interpolatedText, ref string text, ref Exception caughtException, ref object lockObject, ref bool lockTaken, ref string[] releases, ref string lastRelease, ref string fallbackName, ref ParameterExpression parameterExpression, ref List<SeldeTro.BusinessLogic.User> users, ref List<SeldeTro.BusinessLogic.User>.Enumerator userEnumerator, ref SeldeTro.BusinessLogic.User user, ref Guid deviceId, ref Exception firstException, ref Exception secondException, ref Exception thirdException, ref TaskAwaiter<bool> boolAwaiter, ref string productName, ref Exception fourthException, ref Exception fifthException, ref tm stateMachine)
            {
                nextState = (releaseIndex < releases.Length ? 1 : 0) * -11 + 366;
            }
        }
    }
}

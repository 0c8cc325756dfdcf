/*
 * Reads and deletes DailyTaskUpdate rows through one CustomDbContext shared on
 * staticClassApplication. Both methods hold the shared Monitor lock around all context work,
 * release it in finally only if it was taken, and on any exception log only when DebugOn is set,
 * then return a fallback value instead of throwing.
 */
using Microsoft.EntityFrameworkCore;
using NLog;
using SeldeTro.BusinessLogic;
using SeldeTro.Migrations;

namespace SeldeTro.Utility
{
    public static class DailyUpdateHelper
    {
        public static bool UpdateDayUpdated(int updateId)
        {
            bool lockTaken = false;
            try
            {
                // lockTaken becomes true only once the lock is held, so finally never exits a
                // monitor this call did not enter.
                Monitor.Enter(staticClassApplication.ucCustomDbContextObjLock, ref lockTaken);
                CustomDbContext toDoContext = staticClassApplication.ucCustomDbContextObj;
                DailyTaskUpdate TaskObj = toDoContext.DailyTaskUpdate.FirstOrDefault(x => x.Id == updateId);
                // An unknown id removes nothing, yet SaveChanges still runs and the method returns
                // true unless it throws.
                if (TaskObj != null)
                {
                    toDoContext.DailyTaskUpdate.Remove(TaskObj);
                }
                toDoContext.SaveChanges();
                return true;
            }
            catch (Exception ex)
            {
                if (staticClassApplication.DebugOn)
                    staticClassApplication.logger.Error("Error in UpdateDayUpdated: " + ex.Message, ex);
                return false;
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(staticClassApplication.ucCustomDbContextObjLock);
            }
        }

        public static List<DailyTaskUpdate> GetAllDayUpdateByDates(int userId, DateTime startDate, DateTime endDate)
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(staticClassApplication.ucCustomDbContextObjLock, ref lockTaken);
                CustomDbContext toDoContext = staticClassApplication.ucCustomDbContextObj;
                // Both date bounds are inclusive and apply to StartTime, while the order is by
                // EndTime, latest first; soft-deleted rows are left out.
                return toDoContext.DailyTaskUpdate.Where(x => x.IsDeleted == false && x.UserId == userId && x.StartTime >= startDate && x.StartTime <= endDate).OrderByDescending(x => x.EndTime).ToList();
            }
            catch (Exception ex)
            {
                if (staticClassApplication.DebugOn)
                    staticClassApplication.logger.Error("Error in GetAllDayUpdateByDates: " + ex.Message, ex);
                // A failed query returns the same empty list as a query with no matches.
                return new List<DailyTaskUpdate>();
            }
            finally
            {
                if (lockTaken)
                    Monitor.Exit(staticClassApplication.ucCustomDbContextObjLock);
            }
        }
    }
}

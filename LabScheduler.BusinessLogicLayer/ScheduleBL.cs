/*
 * Builds and runs the SQL that reads, writes and validates schedule records. Where Access and SQL
 * Server syntax differ, it picks the dialect from DatabaseSettingsReader.DatabaseType. Reads
 * return the first table of DatabaseProxy.ExecuteDataSet, and writes send one formatted command
 * through DatabaseProxy.ExecuteCommand. The write methods do no checks themselves; Check and
 * CheckDelete collect ErrorBL entries through the inherited AddError and succeed only when
 * NumberOfErrors is zero. Check reads Settings.CalendarAdvanceDays, so Settings.LoadSettings has
 * to have run before it.
 */
using System;
using System.Data;
using System.Globalization;
using LabScheduler.DataAccessLayer;
using LabScheduler.Utils;

namespace LabScheduler.BusinessLogicLayer
{
    public class ScheduleBL: BaseBL
    {
        private const string NEW_SCHEDULE_IN_THE_PAST = "You are not allowed to add new schedule in the past";
        private const string CHANGE_SCHEDULE_IN_THE_PAST = "You are not allowed to change a schedule occured in the past";
        /// <summary>
        /// {0} is filled with Settings.CalendarAdvanceDays when Check adds this error.
        /// </summary>
        private const string SCHEDULE_IN_THE_FUTURE = "You are not allowed to schedule a resource so far in the future. Advance scheduling Limit is {0} days.";
        private const string SUBJECT_EMPTY = "Subject field could not be empty";
        private const string RESOURCE_EMPTY = "You must select a resource";
        private const string RESOURCE_ALREADY_SCHEDULED = "You can't schedule this resource because it is already scheduled in the period of time scheduled";
        /// <summary>
        /// {0} is filled with the owner's UserName returned by GetScheduleUser.
        /// </summary>
        private const string USER_WITHOUT_RIGHTS = "This schedule was created by user '{0}'. You are not allowed to modify this schedule as you did't create it or you are not the application administrator. ";		
	
        public ScheduleBL()
        {
        }

        /// <summary>
        /// Joins each schedule with its reason, user, resource and category. A resourceId of 0
        /// makes the filter "0 = 0", which is true for every row, so all schedules come back; any
        /// other value keeps only that resource. Because the joins are inner joins, a schedule
        /// missing any related row is left out.
        /// </summary>
        public DataTable GetSchedules(int resourceId)
        {
            string sql = string.Empty;
            
            switch (DatabaseSettingsReader.DatabaseType)
            {
                case DatabaseType.MicrosoftAccess:
                    // Access requires multi-table INNER JOINs to be nested in parentheses, so the
                    // same five-table join is written inside-out here.
                    sql = string.Format("SELECT Schedule.ScheduleId, Schedule.Subject, Schedule.Comment, "
                                    + "Schedule.Room, Schedule.NoStudents, Schedule.StartTime, Schedule.EndTime, "
                                    + "Reason.ReasonId, Reason.ReasonName, User.UserId, User.UserName, "
                                    + "Resource.ResourceId, Resource.ResourceName, Category.CategoryId, "
                                    + "Category.CategoryName "
                                    + "FROM [User] INNER JOIN (Category "
                                        + "INNER JOIN (Resource "
                                            + "INNER JOIN (Reason "
                                                + "INNER JOIN Schedule ON Reason.ReasonId = Schedule.ReasonId) "
                                            + "ON Resource.ResourceId = Schedule.ResourceId) "
                                    + "ON Category.CategoryId = Resource.CategoryId) "
                                    + "ON User.UserId = Schedule.UserId "
                                    + "WHERE ((({0} = 0 or Resource.ResourceId={0})))", resourceId);
                    break;
                case DatabaseType.SqlServer:
                    sql = string.Format("SELECT S.scheduleId, S.subject, S.comment, S.room, S.noStudents, "
                           + "S.startTime, S.endTime, R.reasonId, R.reasonName, U.userId, U.UserName, "
                           + "RS.resourceId, RS.resourceName, C.categoryId, C.categoryName "
                           + "FROM schedule S "
                           + "INNER JOIN reason R ON R.reasonId = S.reasonId "
                           + "INNER JOIN [user] U ON U.userId = S.userId "
                           + "INNER JOIN resource RS ON RS.resourceId = S.resourceId "
                           + "INNER JOIN category C ON C.categoryId = RS.CategoryId "
                           + "WHERE {0} = 0 OR RS.resourceId = {0}", resourceId);
                    break;
            }

            DataSet ds = DatabaseProxy.ExecuteDataSet(sql);
            return ds.Tables[0];
        }
        
        /// <summary>
        /// Same columns as GetSchedules, filtered to one scheduleId. Rows[0] is read directly, so
        /// an id with no matching row throws instead of returning null.
        /// </summary>
        public DataRow GetSchedule(int scheduleId)
        {
            string sql = string.Empty;

            switch (DatabaseSettingsReader.DatabaseType)
            {
                case DatabaseType.MicrosoftAccess:
                    sql = string.Format("SELECT Schedule.ScheduleId, Schedule.Subject, Schedule.Comment, "
                                        + "Schedule.Room, Schedule.NoStudents, Schedule.StartTime, Schedule.EndTime, "
                                        + "Reason.ReasonId, Reason.ReasonName, User.UserId, User.UserName, "
                                        + "Resource.ResourceId, Resource.ResourceName, Category.CategoryId, "
                                        + "Category.CategoryName "
                                        + "FROM [User] INNER JOIN (Category "
                                        + "INNER JOIN (Resource "
                                        + "INNER JOIN (Reason "
                                        + "INNER JOIN Schedule ON Reason.ReasonId = Schedule.ReasonId) "
                                        + "ON Resource.ResourceId = Schedule.ResourceId) "
                                        + "ON Category.CategoryId = Resource.CategoryId) "
                                        + "ON User.UserId = Schedule.UserId "
                                        + "WHERE (((Schedule.ScheduleId={0})))", scheduleId);
                    break;
                case DatabaseType.SqlServer:
                    sql = string.Format("SELECT S.scheduleId, S.subject, S.comment, S.room, S.noStudents, "
                        + "S.startTime, S.endTime, R.reasonId, R.reasonName, U.userId, U.UserName, "
                        + "RS.resourceId, RS.resourceName, C.categoryId, C.categoryName "
                        + "FROM schedule S "
                        + "INNER JOIN reason R ON R.reasonId = S.reasonId "
                        + "INNER JOIN [user] U ON U.userId = S.userId "
                        + "INNER JOIN resource RS ON RS.resourceId = S.resourceId "
                        + "INNER JOIN category C ON C.categoryId = RS.CategoryId "
                        + "WHERE S.scheduleId = {0}", scheduleId);
                    break;
            }

            DataSet ds = DatabaseProxy.ExecuteDataSet(sql);
            return ds.Tables[0].Rows[0];
        }

        /// <summary>
        /// Text fields go through EscapeSql and are quoted, while the integer ids are inserted
        /// bare. InvariantCulture makes the DateTime text independent of the machine culture
        /// (month/day/year with 24-hour time). IsResourceAlreadyScheduled formats its dates the
        /// same way.
        /// </summary>
        public void InsertSchedule(string subject, string room, string noStudents, int userId, int reasonId, int resourceId, string comment, DateTime startTime, DateTime endTime)
        {
            string sql = "INSERT INTO schedule("
                + " subject, room, noStudents, userId, reasonId, resourceId, comment, startTime, endTime"
                + ") VALUES ("
                + "'{0}', '{1}', '{2}', {3}, {4}, {5}, '{6}', '{7}', '{8}'"
                + ")";
            sql = string.Format(CultureInfo.InvariantCulture, sql, EscapeSql(subject), EscapeSql(room), EscapeSql(noStudents), userId, reasonId, resourceId, EscapeSql(comment), startTime, endTime);
            DatabaseProxy.ExecuteCommand(sql);
        }
	
        /// <summary>
        /// {0} is the scheduleId in WHERE and the SET values start at {1}, matching the argument
        /// order below. userId is not in the SET list, so updating never changes who owns a
        /// schedule.
        /// </summary>
        public void UpdateSchedule(int scheduleId, string subject, string room, string noStudents, int reasonId, int resourceId, string comment, DateTime startTime, DateTime endTime)
        {
            string sql = "UPDATE schedule SET "
                + "subject = '{1}', room = '{2}', noStudents = '{3}', reasonId = {4}, resourceId = {5}, "
                + "comment = '{6}', startTime = '{7}', endTime = '{8}' "
                + "WHERE scheduleId = {0}";
            sql = string.Format(CultureInfo.InvariantCulture, sql, scheduleId, EscapeSql(subject), EscapeSql(room), EscapeSql(noStudents), reasonId, resourceId, EscapeSql(comment), startTime, endTime);
            DatabaseProxy.ExecuteCommand(sql);
        }
	
        public void DeleteSchedule(int scheduleId)
        {
            // Deletes unconditionally; the ownership test lives in CheckDelete.
            string sql = "DELETE FROM schedule WHERE scheduleId = {0}";
            sql = string.Format(sql, scheduleId);
            DatabaseProxy.ExecuteCommand(sql);
        }

        /// <summary>
        /// Allows the delete when the current user owns the schedule or is an admin; otherwise it
        /// adds USER_WITHOUT_RIGHTS naming the owner. NumberOfErrors is inherited state, so errors
        /// added earlier on the same instance also make this return false.
        /// </summary>
        public bool CheckDelete(User currentUser, int scheduleId)
        {
            User user = this.GetScheduleUser(scheduleId);

            if (user.UserId != currentUser.UserId && !currentUser.IsAdmin)
            {
                string message = string.Format(USER_WITHOUT_RIGHTS, user.UserName);
                this.AddError(new ErrorBL(message));
            }

            return NumberOfErrors == 0;
        }

        /// <summary>
        /// A scheduleId of 0 means a new schedule. For an existing one, ownership is checked first,
        /// and a failure returns at once without running the field checks. Otherwise each rule adds
        /// its own error, so one call can report several messages.
        /// </summary>
        public bool Check(User currentUser, int scheduleId, int resourceId, string subject, DateTime startTime, DateTime endTime)
        {
            if (scheduleId != 0)
            {
                User user = this.GetScheduleUser(scheduleId);

                if (user.UserId != currentUser.UserId && !currentUser.IsAdmin)
                {
                    string message = string.Format(USER_WITHOUT_RIGHTS, user.UserName);
                    this.AddError(new ErrorBL(message));
                    return NumberOfErrors == 0;
                }
            }

            // Only an exactly empty string fails; null or whitespace-only subjects pass.
            if (subject == string.Empty)
            {
                this.AddError(new ErrorBL(SUBJECT_EMPTY));
            }

            if (resourceId == 0)
            {
                this.AddError(new ErrorBL(RESOURCE_EMPTY));
            }

            // Captured once, so every comparison below uses the same instant.
            DateTime now = DateTime.Now;

            // A new schedule may not start in the past. An existing one can still be edited while
            // in progress, as long as its end is ahead: one that started an hour ago and ends in
            // an hour passes.
            if (scheduleId == 0)
            {
                if (startTime < now)
                {
                    this.AddError(new ErrorBL(NEW_SCHEDULE_IN_THE_PAST));
                }
            }
            else
            {
                if (endTime < now)
                {
                    this.AddError(new ErrorBL(CHANGE_SCHEDULE_IN_THE_PAST));
                }
            }

            // TimeSpan.Days truncates, so with a limit of 30 an end 30 days and 23 hours away
            // gives Days 30 and passes, while 31 days fails. The limit is measured to endTime, not
            // startTime.
            if (endTime.Subtract(now).Days > Settings.CalendarAdvanceDays)
            {
                this.AddError(new ErrorBL(string.Format(SCHEDULE_IN_THE_FUTURE, Settings.CalendarAdvanceDays)));
            }

            // Runs even when earlier rules failed, so the conflict query always executes on this
            // path.
            if (IsResourceAlreadyScheduled(scheduleId, resourceId, startTime, endTime))
            {
                this.AddError(new ErrorBL(RESOURCE_ALREADY_SCHEDULED));
            }

            return NumberOfErrors == 0;
        }

        /// <summary>
        /// Loads the full user row that owns the schedule. Rows[0] throws if the schedule id has no
        /// row.
        /// </summary>
        public User GetScheduleUser(int scheduleId)
        {
            string sql = string.Format("SELECT U.* FROM [user] U "
                                    + "INNER JOIN schedule S ON S.userId = U.userId "
                                    + "WHERE S.scheduleId = {0}", scheduleId);
            DataSet ds = DatabaseProxy.ExecuteDataSet(sql);
            return new User(ds.Tables[0].Rows[0]);
        }

        /// <summary>
        /// Counts other schedules on the same resource that overlap the range. Excluding scheduleId
        /// keeps an edited schedule from clashing with itself. The four branches cover an existing
        /// booking that: starts before and ends inside; lies wholly inside; starts inside and ends
        /// at or after the end; or covers the whole range. Example: a new booking from 10:00 to
        /// 12:00 against an existing one from 11:00 to 13:00 hits the third branch. An existing
        /// booking ending exactly at 10:00 matches none, so back-to-back bookings are allowed.
        /// </summary>
        private bool IsResourceAlreadyScheduled(int scheduleId, int resourceId, DateTime startTime, DateTime endTime)
        {
            string sql = "SELECT COUNT(scheduleId) FROM schedule WHERE scheduleId <> {0} AND resourceId = {1} "
                            + "AND (("
                            + "startTime < '{2}' AND endTime > '{2}' AND endTime < '{3}') "
                            + "OR (startTime >= '{2}' AND startTime < '{3}' AND endTime > '{2}' AND endTime < '{3}') "
                            + "OR (startTime > '{2}' AND startTime < '{3}' AND endTime >= '{3}') "
                            + "OR (startTime <= '{2}' AND endTime >= '{3}') "
                            + ")";
            sql = string.Format(CultureInfo.InvariantCulture, sql, scheduleId, resourceId, startTime, endTime);

            if (DatabaseSettingsReader.DatabaseType == DatabaseType.MicrosoftAccess)
            {
                // Access delimits date literals with #, so every single quote is replaced; here
                // only the date literals carry quotes.
                sql = sql.Replace("'", "#");
            }

            DataSet ds = DatabaseProxy.ExecuteDataSet(sql);
            // The direct cast needs COUNT to come back boxed as Int32; any other numeric type
            // throws InvalidCastException.
            int numberOfSchedules = (int)ds.Tables[0].Rows[0][0];
            return (numberOfSchedules > 0);
        }
    }
}

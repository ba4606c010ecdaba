/*
 * Loads the calendar settings and checks the values a freshly created database holds. It then
 * changes four of them, saves and reloads, and confirms the changes persist while the work end
 * time is unchanged.
 */
using System;
using LabScheduler.BusinessLogicLayer;
using Xunit;

namespace LabScheduler.Tests
{
    [Collection("StandIn")]
    public class SettingsTests
    {
        public SettingsTests(StandInFixture standIn)
        {
            standIn.Use();
        }

        [Fact]
        public void CalendarSettingsAreLoadedChangedAndSaved()
        {
            Settings.LoadSettings();
            // Only the time of day is compared; the date part of these values is not checked.
            Assert.Equal(new TimeSpan(8, 0, 0), Settings.CalendarWorkStartTime.TimeOfDay);
            Assert.Equal(new TimeSpan(18, 0, 0), Settings.CalendarWorkEndTime.TimeOfDay);
            Assert.Equal("Monday", Settings.CalendarFirstDayOfWeek);

            int advanceDays = Settings.CalendarAdvanceDays;
            Settings.CalendarWorkStartTime = DateTime.Today.AddHours(7.5);
            Settings.CalendarFirstDayOfWeek = "Sunday";
            Settings.CalendarInterval = "15";
            // Advance days are raised from the loaded value, so the check does not depend on the
            // starting number.
            Settings.CalendarAdvanceDays = advanceDays + 1;
            Settings.SaveSettings();

            Settings.LoadSettings();
            Assert.Equal(new TimeSpan(7, 30, 0), Settings.CalendarWorkStartTime.TimeOfDay);
            Assert.Equal(new TimeSpan(18, 0, 0), Settings.CalendarWorkEndTime.TimeOfDay);
            Assert.Equal("Sunday", Settings.CalendarFirstDayOfWeek);
            Assert.Equal("15", Settings.CalendarInterval);
            Assert.Equal(advanceDays + 1, Settings.CalendarAdvanceDays);
        }
    }
}

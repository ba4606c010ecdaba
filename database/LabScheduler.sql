-- LabScheduler database, in SQL Server's dialect: run it into an empty database.
-- It holds the tables the business layer uses and the rows a first start needs.

CREATE TABLE category (
    categoryId INT IDENTITY(1,1) PRIMARY KEY,
    categoryName NVARCHAR(50) NOT NULL
);

CREATE TABLE resource (
    resourceId INT IDENTITY(1,1) PRIMARY KEY,
    categoryId INT NOT NULL,
    resourceName NVARCHAR(50) NOT NULL
);

CREATE TABLE property (
    propertyId INT IDENTITY(1,1) PRIMARY KEY,
    categoryId INT NOT NULL,
    propertyName NVARCHAR(50) NOT NULL
);

CREATE TABLE resourceProperty (
    resourceId INT NOT NULL,
    propertyId INT NOT NULL,
    propertyValue NVARCHAR(255),
    PRIMARY KEY (resourceId, propertyId)
);

CREATE TABLE reason (
    reasonId INT IDENTITY(1,1) PRIMARY KEY,
    reasonName NVARCHAR(50) NOT NULL
);

CREATE TABLE [user] (
    userId INT IDENTITY(1,1) PRIMARY KEY,
    userName NVARCHAR(50) NOT NULL,
    pass NVARCHAR(50),
    title NVARCHAR(50),
    phone NVARCHAR(50),
    mail NVARCHAR(50),
    isAdmin BIT NOT NULL
);

CREATE TABLE schedule (
    scheduleId INT IDENTITY(1,1) PRIMARY KEY,
    subject NVARCHAR(100) NOT NULL,
    room NVARCHAR(50),
    noStudents NVARCHAR(10),
    userId INT NOT NULL,
    reasonId INT NOT NULL,
    resourceId INT NOT NULL,
    comment NVARCHAR(255),
    startTime DATETIME NOT NULL,
    endTime DATETIME NOT NULL
);

CREATE TABLE setting (
    settingId NVARCHAR(50) PRIMARY KEY,
    settingValue NVARCHAR(255)
);

INSERT INTO setting (settingId, settingValue) VALUES ('Calendar.DayStartHour', '08:00');
INSERT INTO setting (settingId, settingValue) VALUES ('Calendar.DayEndHour', '18:00');
INSERT INTO setting (settingId, settingValue) VALUES ('Calendar.FirstDayOfWeek', 'Monday');
INSERT INTO setting (settingId, settingValue) VALUES ('Calendar.Interval', '30');
INSERT INTO setting (settingId, settingValue) VALUES ('Calendar.AdvanceDays', '30');

INSERT INTO [user] (userName, pass, title, phone, mail, isAdmin) VALUES ('admin', 'admin', 'Administrator', '', '', 1);

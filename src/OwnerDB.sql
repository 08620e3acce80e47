-- The schema of one owner's database. Column names are the table's code and three digits.
-- Times are UTC text yyyyMMddHHmmssfff (UTCDateTime.SaveDateTimeWithMillisec), which sorts as
-- time sorts; flags are 0 or 1; codes are the numbers of the enums of lorrevia.com.UCS.Central.

-- A01T: nodes
CREATE TABLE A01T (
    A01001 NVARCHAR(36) NOT NULL PRIMARY KEY, -- NodeID
    A01002 NVARCHAR(50) NOT NULL,             -- NodeCD
    A01003 NVARCHAR(100) NOT NULL,            -- NodeName
    A01004 INT NOT NULL,                      -- AllowSalesNodeType
    A01005 BIT NOT NULL,                      -- IsMultiInstanceNode
    A01006 BIT NOT NULL,                      -- UseAgent
    A01007 INT NOT NULL,                      -- StatisticsLimitDays
    A01008 INT NOT NULL,                      -- EndpointWatchMaxNumber
    A01009 INT NOT NULL,                      -- PingWatchMaxNumber
    A01010 INT NOT NULL,                      -- HttpWatchMaxNumber
    A01011 INT NOT NULL,                      -- TCPPortWatchMaxNumber
    A01012 BIT NOT NULL,                      -- AllowAPIWatch
    A01013 BIT NOT NULL,                      -- AllowAgentResource
    A01014 BIT NOT NULL,                      -- AllowAgentProcess
    A01015 BIT NOT NULL,                      -- AllowAgentLog
    A01016 BIT NOT NULL,                      -- AllowPhoneCall
    A01017 BIT NOT NULL,                      -- AllowCustomWatch
    A01018 BIT NOT NULL,                      -- UsePing
    A01019 BIT NOT NULL,                      -- UseHttp
    A01020 BIT NOT NULL,                      -- AllowTCPPortWatch
    A01021 BIT NOT NULL,                      -- UseHeartBeatWatch
    A01022 INT NOT NULL,                      -- HeartBeatIntervalMinutes
    A01023 BIT NOT NULL,                      -- UseHeartBeatRepeat
    A01024 INT NOT NULL,                      -- HeartBeatRepeatMinutes
    A01025 BIT NOT NULL,                      -- UseMail
    A01026 BIT NOT NULL,                      -- UsePhone
    A01027 BIT NOT NULL,                      -- UseKicker
    A01028 NVARCHAR(1000) NOT NULL,           -- tags, separated by commas
    A01801 CHAR(17) NOT NULL,                 -- PutMessageStartTime
    A01802 CHAR(17) NOT NULL                  -- PutMessageEndTime
);

-- B01T: the monitor-node table, one row a node that is watched
CREATE TABLE B01T (
    B01001 NVARCHAR(36) NOT NULL PRIMARY KEY, -- NodeID
    B01002 INT NOT NULL,                      -- NodeStatusType
    B01003 CHAR(17) NOT NULL,                 -- HeartBeat1stTime
    B01004 CHAR(17) NOT NULL,                 -- HeartBeatTime
    B01005 CHAR(17) NOT NULL,                 -- HeartBeatErrorTime
    B01006 CHAR(17) NOT NULL                  -- HeartBeatTimeout
);

-- B03T: the instances of multi-instance nodes
CREATE TABLE B03T (
    B03001 NVARCHAR(36) NOT NULL,             -- NodeID
    B03002 NVARCHAR(100) NOT NULL,            -- InstanceID
    B03003 INT NOT NULL,                      -- NodeStatusType
    PRIMARY KEY (B03001, B03002)
);

-- C01T: console messages
CREATE TABLE C01T (
    C01001 NVARCHAR(36) NOT NULL,             -- NodeID
    C01002 INT NOT NULL,                      -- ConsoleStatusType (1000: unconfirmed)
    C01003 NVARCHAR(36) NOT NULL PRIMARY KEY, -- ConsoleID
    C01004 NVARCHAR(100) NOT NULL,            -- NodeInstanceID
    C01005 CHAR(17) NOT NULL,                 -- MessageCreateTime
    C01006 INT NOT NULL,                      -- MessageCreateSequence
    C01007 INT NOT NULL,                      -- ConsoleMessageType
    C01008 INT NOT NULL,                      -- OccurrenceReason
    C01009 INT NOT NULL,                      -- ConsoleInfoType
    C01010 CHAR(17) NOT NULL,                 -- OccurredTime
    C01011 NVARCHAR(8) NOT NULL,              -- MessageCD
    C01012 NVARCHAR(200) NOT NULL,            -- Subject
    C01013 NVARCHAR(4000) NOT NULL            -- Body
);
CREATE INDEX C01T_NodeStatus ON C01T (C01001, C01002);

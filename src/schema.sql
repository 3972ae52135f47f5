-- The back end's database on PostgreSQL (standing in for SQL Server): schema dbo with its tables and functions.
CREATE SCHEMA IF NOT EXISTS dbo;

CREATE TABLE dbo."SM_CLIENT_PC" (
    "CLIENT_ID" bigserial PRIMARY KEY,
    "CLIENT_NAME" text NOT NULL UNIQUE,
    "DB_STATUS" text,
    "WIDTH" text,
    "HEIGHT" text,
    "EXE_PATH" text,
    "AUDIO_DEVICE" text,
    "VIDEO_DEVICE" text
);

CREATE TABLE dbo."SM_DISKINFO" (
    "ID" bigserial PRIMARY KEY,
    "FK_CLIENT_PC" bigint NOT NULL REFERENCES dbo."SM_CLIENT_PC",
    "NAME" text,
    "ROOTDIRECTORY" text,
    "VOLUMELABEL" text,
    "DRIVEFORMAT" text,
    "DRIVETYPE" text,
    "AVAILABLEFREESPACE" numeric(18, 2),
    "TOTALFREESPACE" numeric(18, 2),
    "TOTALSIZE" numeric(18, 2),
    "CREATE_DATE" timestamp,
    "UPDATED_DATE" timestamp
);

CREATE TABLE dbo."SM_DISK_USAGE" (
    "ID" bigserial PRIMARY KEY,
    "FK_CLIENT_PC" bigint NOT NULL REFERENCES dbo."SM_CLIENT_PC",
    "AVAILABLE_RAM" double precision,
    "AVG_DISKREAD_PERSEC" double precision,
    "AVG_DISKWRITE_PERSEC" double precision,
    "CURRENT_CPU_USAGE" double precision,
    "DISKREAD_BYTESPERSEC" double precision,
    "DISKWRITE_BYTESPERSEC" double precision,
    "PERCENT_RAM_USED" double precision,
    "RAM_USED" double precision,
    "SYSTEMCALLS_BYCPU_PERSEC" double precision,
    "TOTAL_SYS_RAM_IN_BYTES" double precision,
    "TOTAL_SYS_RAM_IN_MB" double precision,
    "CPU_PERFORMING_CRITICAL" boolean,
    "RAM_PERFORMING_CRITICAL" boolean,
    "SYSTEM_PERFORMING_CRITICAL" boolean,
    "CREATE_DATE" timestamp,
    "UPDATED_DATE" timestamp
);

CREATE TABLE dbo."TM_PC_SETTINGS" (
    "ID" bigserial PRIMARY KEY,
    "CLIENT_PCNAME" text
);

-- The settings of each PC, one row a PC, as PROC_SM_GET_ALL_SETTINGS returns them.
CREATE TABLE dbo."SM_SETTINGS" (
    "FTP_SERVERNAME" text,
    "FTP_SERVERIP" text,
    "FTP_USERNAME" text,
    "FTP_PASSWORD" text,
    "FTP_PATH" text,
    "SECURITYCODE" text,
    "CAPTURE_INTERVAL" integer,
    "IS_AUDIO_RECORDING" boolean,
    "AUDIO_DEV_NAME" text,
    "IS_VIDEO_RECORDING" boolean,
    "VIDEO_DEV_NAME" text,
    "CAPTURE_WHILE_ONLY_SERVING" boolean,
    "FILE_TRANSFER_INTERVAL" text,
    "MAXIMUM_VIDEO_LENGTH" integer,
    "VIDEO_RECORD_INTERVAL" integer,
    "CLIENT_NAME" text PRIMARY KEY,
    "IS_CRCAPTURE" boolean,
    "CR_WAIT_INTERVAL" integer,
    "CR_CONVERT_STRING" text,
    "CR_CONVERT_FORMAT" text,
    "CR_HEIGHT" integer,
    "DELETE_AVI" boolean,
    "IS_SRCAPTURE" boolean,
    "SR_INTERVAL" integer,
    "DELETE_JPG" boolean,
    "CR_WIDTH" integer,
    "SAVEVIDEOFOLDERPATH" text,
    "VIDEOCODEC" integer,
    "FRAMERATE" integer,
    "BITRATE" integer,
    "SRWIDTH" integer,
    "SRHEIGHT" integer,
    "CAPTURECURSOR" boolean,
    "SAVEIMAGEFOLDERPATH" text,
    "UPLOADTYPE" integer,
    "RUNINTVINMIN" integer,
    "RUNINTVINHOUR" integer,
    "FTPFOLDERPATH" text,
    "FTPRETRYATTEMPTS" integer,
    "VC" text,
    "AC" text,
    "ISLOWLATENCYENABLED" boolean,
    "ISMP4FASTSTARTENABLED" boolean,
    "C_BITRATE" integer,
    "C_FRAMERATE" integer,
    "ISMOUSEPOINTERENABLED" boolean,
    "ENCODERPROFILE" integer,
    "BITRATEMODE" integer,
    "SAVEASVIDEO" boolean,
    "CLIENT_PC_SERVICE_IP" text,
    "SERVICE_PORT" text,
    "MINIMUMSPACEINBYTES" text,
    "FTP_SERVICE_INTERVAL" integer,
    "FFMPEGAGS" text,
    "IS_FTP" integer,
    "REMOTEPATH" text,
    "UPDATEON" integer NOT NULL DEFAULT 0,
    "LOOKUPINTERVAL" integer NOT NULL DEFAULT 0,
    "SRImgQuality" integer NOT NULL DEFAULT 0,
    "SERVICE_STATUS" integer NOT NULL DEFAULT 0,
    "SERVICE_UPDATE_STRING" text,
    "UPLOADLOG" text,
    "DELETE_FROM" double precision NOT NULL DEFAULT 0,
    "FTP_UNIQUE_ID" integer NOT NULL DEFAULT 0
);

CREATE TABLE dbo."TM_RESEPTION_CHECKSUM" (
    "CLIENT_PCNAME" text,
    "PARAM" text,
    "VALUE" text,
    PRIMARY KEY ("CLIENT_PCNAME", "PARAM")
);

CREATE TABLE dbo."TR_QUEUE_MASTER" (
    "QUEUE_MASTER_INNER_ID" bigserial PRIMARY KEY,
    "XMLRefrence" text,
    "SECURITYCODE" text,
    "sTART_TIME" timestamp,
    "eND_TIME" timestamp,
    "cLIENT_PCNAME" text,
    "PC_LOGIN_NAME" text,
    "REF_CLIENT_AUTH_INNER_ID" text,
    "RESP_INNER_ID" text,
    "SR_STATUS" text,
    "cREATE_DATE" timestamp,
    "sTATUS" text,
    "CUST_ID" text,
    "CUST_NAME" text,
    "CAPTURE_ERROR_LOG" text,
    "REF_QUEUE_ID" numeric(18, 2),
    "QUEUE_DATE_FOLDER" text
);

CREATE TABLE dbo."TR_MEDIA_LOGS" (
    "ID" bigserial PRIMARY KEY,
    "CLIENT_PCNAME" text,
    "REF_QUEUE_ID" text,
    "FILE_NAME" text,
    "CREATE_DATE" timestamp
);

CREATE TABLE dbo."TR_VIOLATION" (
    "ID" bigserial PRIMARY KEY,
    "CLIENT_PCNAME" text,
    "REF_QUEUE_ID" text,
    "VIOLATION" text,
    "CREATE_DATE" timestamp
);

CREATE TABLE dbo."TR_ERROR_LOG" (
    "ID" bigserial PRIMARY KEY,
    "CLIENT_PCNAME" text,
    "ERROR_MSG" text,
    "METHOD_NAME" text,
    "CREATE_DATE" timestamp
);

CREATE TABLE dbo."TR_FTP_STATUS" (
    "ID" bigserial PRIMARY KEY,
    "CLIENT_PCNAME" text,
    "FILE_NAME" text,
    "STATUS" text,
    "CREATE_DATE" timestamp
);

-- Adds the PC, or updates its row when the name is there already; returns its CLIENT_ID.
CREATE FUNCTION dbo."PROC_SM_ADD_CLIENT_PC"(p_name text, p_db_status text, p_width text, p_height text, p_exe_path text, p_audio_device text, p_video_device text)
RETURNS bigint LANGUAGE sql AS $$
    INSERT INTO dbo."SM_CLIENT_PC" ("CLIENT_NAME", "DB_STATUS", "WIDTH", "HEIGHT", "EXE_PATH", "AUDIO_DEVICE", "VIDEO_DEVICE")
    VALUES (p_name, p_db_status, p_width, p_height, p_exe_path, p_audio_device, p_video_device)
    ON CONFLICT ("CLIENT_NAME") DO UPDATE SET "DB_STATUS" = EXCLUDED."DB_STATUS", "WIDTH" = EXCLUDED."WIDTH", "HEIGHT" = EXCLUDED."HEIGHT",
        "EXE_PATH" = EXCLUDED."EXE_PATH", "AUDIO_DEVICE" = EXCLUDED."AUDIO_DEVICE", "VIDEO_DEVICE" = EXCLUDED."VIDEO_DEVICE"
    RETURNING "CLIENT_ID";
$$;

CREATE FUNCTION dbo."PROC_SM_GET_CLIENT_ACCESS_KEY"(p_name text)
RETURNS SETOF dbo."SM_CLIENT_PC" LANGUAGE sql AS $$
    SELECT * FROM dbo."SM_CLIENT_PC" WHERE "CLIENT_NAME" = p_name;
$$;

CREATE FUNCTION dbo."PROC_SM_GET_ALL_SETTINGS"(p_name text)
RETURNS SETOF dbo."SM_SETTINGS" LANGUAGE sql AS $$
    SELECT * FROM dbo."SM_SETTINGS" WHERE "CLIENT_NAME" = p_name;
$$;

-- Stores the value under the parameter for that PC, inserting or updating; returns the rows written.
CREATE FUNCTION dbo."PROC_UPDATE_RESEPTION_CHECKSUM"(p_name text, p_param text, p_value text)
RETURNS integer LANGUAGE sql AS $$
    WITH written AS (
        INSERT INTO dbo."TM_RESEPTION_CHECKSUM" ("CLIENT_PCNAME", "PARAM", "VALUE") VALUES (p_name, p_param, p_value)
        ON CONFLICT ("CLIENT_PCNAME", "PARAM") DO UPDATE SET "VALUE" = EXCLUDED."VALUE"
        RETURNING 1)
    SELECT count(*)::integer FROM written;
$$;

-- HipaaData: the tables that PaymentAnalytics searches (835 remittances) and that
-- HipaaDataDb.H837 writes (837 claims). T-SQL for SQL Server.

-- 835 remittances, read by PaymentAnalytics
CREATE TABLE EdiIsa (
    ID int IDENTITY(1,1) PRIMARY KEY,
    FolderName varchar(260), FileName varchar(260),
    AuthorInfoQualifier varchar(2), AuthorInfo varchar(10),
    SecurityInfoQualifier varchar(2), SecurityInfo varchar(10),
    SenderQualifier varchar(2), Sender varchar(15),
    ReceiverQualifier varchar(2), Receiver varchar(15),
    Date varchar(8), Time varchar(4), Standard varchar(1), Version varchar(5),
    ControlNumber varchar(9), AckRequired varchar(1), Usage varchar(1),
    DataElementSeparator varchar(1), ComponentSeparator varchar(1),
    GSCount int,
    Created datetime DEFAULT GETDATE()
);

CREATE TABLE Edi835 (
    ID int IDENTITY(1,1) PRIMARY KEY,
    CheckOrEftNo varchar(50), PaymentDate datetime, TxnHandlingCode varchar(2),
    PaymentAmount decimal(18,2), CreditDebitCode varchar(1),
    PaymentMethodCode varchar(3), PaymentFormatCode varchar(10),
    PayerDFINumberQualifier varchar(2), PayerDFINumber varchar(12),
    PayerAccountNumberQualifier varchar(3), PayerAccountNumber varchar(35),
    OriginatingCompanyID varchar(10), OriginatingCompanySupplementalCode varchar(9),
    PayeeDFINumberQualifier varchar(2), PayeeDFINumber varchar(12),
    PayeeAccountNumberQualifier varchar(3), PayeeAccountNumber varchar(35)
);

CREATE TABLE EntityNames (
    ID int IDENTITY(1,1) PRIMARY KEY,
    First varchar(35), Last varchar(60), IdCodeQualifier varchar(2), IdCode varchar(80)
);

CREATE TABLE ClaimPmts (
    ID int IDENTITY(1,1) PRIMARY KEY,
    PatientNameId int, InsuredNameId int,
    PatientControlNo varchar(38), ClaimStatusCode varchar(2),
    ChargeAmount decimal(18,2), PaymentAmount decimal(18,2),
    PatientResponsibleAmount decimal(18,2), AllowedAmount decimal(18,2),
    PayerClaimControlNumber varchar(50), FacilityTypeCode varchar(2), FrequencyCode varchar(1),
    DRGCode varchar(4), DRGWeight decimal(18,4), DischargeFraction decimal(18,4),
    ServiceStartDate datetime, ServiceEndDate datetime
);

CREATE TABLE ServicelinePmts (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ClaimPmtId int,
    AdjudicatedPC_Qualifier varchar(2), AdjudicatedPC_Code varchar(48),
    AdjudicatedPC_Modifier1 varchar(2), AdjudicatedPC_Modifier2 varchar(2),
    AdjudicatedPC_Modifier3 varchar(2), AdjudicatedPC_Modifier4 varchar(2),
    OriginalPC_Qualifier varchar(2), OriginalPC_Code varchar(48),
    OriginalPC_Modifier1 varchar(2), OriginalPC_Modifier2 varchar(2),
    OriginalPC_Modifier3 varchar(2), OriginalPC_Modifier4 varchar(2),
    ChargedAmount decimal(18,2), PaymentAmount decimal(18,2), NubcRevenueCode varchar(48),
    PaidUoS decimal(18,2), OriginalUoS decimal(18,2),
    ServiceStartDate datetime, ServiceEndDate datetime
);

CREATE TABLE PmtAdjustments (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ClaimPmtId int, ServiceLinePmtId int,
    GroupCode varchar(2), ReasonCode varchar(5), Amount decimal(18,2)
);

-- 837 claims, written by HipaaDataDb.H837
CREATE TABLE Persons (
    ID int IDENTITY(1,1) PRIMARY KEY,
    LastName varchar(60), FirstName varchar(35), IdQualifier varchar(2), IdCode varchar(80),
    Address varchar(55), City varchar(30), State varchar(2), Zip varchar(15),
    BirthDate datetime, Gender varchar(1)
);

CREATE TABLE Providers (
    ID int IDENTITY(1,1) PRIMARY KEY,
    EntityCode varchar(3), Name varchar(60), IdQualifier varchar(2), IdCode varchar(80),
    Address varchar(55), City varchar(30), State varchar(2), Zip varchar(15)
);

CREATE TABLE Payers (
    ID int IDENTITY(1,1) PRIMARY KEY,
    Name varchar(60), IdQualifier varchar(2), IdCode varchar(80)
);

CREATE TABLE Patients (
    ID int IDENTITY(1,1) PRIMARY KEY,
    SubscriberID int, PersonID int, RelationshipCode varchar(2), DOD datetime,
    Pregnant char(1), Weight decimal(18,2), CasualtyClaimNo varchar(50),
    CasualtyClaimContact varchar(4000),
    Created datetime DEFAULT GETDATE()
);

CREATE TABLE Claims (
    ID int IDENTITY(1,1) PRIMARY KEY,
    PatientID int NOT NULL,
    PatientControlNo varchar(38), TotalCharge decimal(18,2),
    FacilityCodeQualifier varchar(2), FacilityCode varchar(2), ClaimFrequency varchar(1),
    ProviderSignature varchar(1), ProviderAcceptAssigment varchar(1), BenefitAssignment varchar(1),
    ROI varchar(1), PatientSignature varchar(1),
    RelatedCauseCode1 varchar(3), RelatedCauseCode2 varchar(3), RelatedCauseCode3 varchar(3),
    AutoAccidentStateCode varchar(2), AutoAccidentCountryCode varchar(3),
    SpecialProgram varchar(3), DelayReason varchar(2), PatientPaid decimal(18,2),
    AdmissionTypeCode char(1), AdmissionSourceCode char(1), PatientStatusCode char(2),
    ReferringProviderID int, ReferringPrimaryCareID int, RenderingProviderID int,
    ServiceFacilityID int, SupervisingProviderID int,
    AmbulancePickUpLocationID int, AmbulanceDropOffLocationID int,
    AttendingProviderID int, OperatingPhysicianID int, OtherOperatingPhysicianID int
);

CREATE TABLE OtherSubscribers (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ClaimID int NOT NULL,
    PayerResponsibility varchar(1), RelationshipCode varchar(2), GroupNumber varchar(50),
    MiaID int, PersonID int, PayerID int,
    ReferringProviderID int, ReferringPrimaryCareProviderID int, RenderingProviderID int,
    ServiceFacilityID int, SupervisingProviderID int, BillingProviderID int,
    AttendingProviderID int, OperatingProviderID int, OtherOperatingProviderID int
);

CREATE TABLE DiagnosticCodes (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ClaimID int NOT NULL,
    nth smallint NOT NULL,
    Qualifier varchar(3), Code varchar(30), DateTimeQualifier varchar(3),
    FromDate datetime, ToDate datetime, Amount decimal(18,2), Quantity decimal(18,4),
    Version varchar(30), IndustryCode varchar(30), YesNo varchar(1)
);

CREATE TABLE ServiceLines (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ClaimID int NOT NULL,
    ProcCodeQualifier varchar(2), ProcCode varchar(48), ChargeAmount decimal(18,2), Units decimal(18,4)
);

CREATE TABLE LineAdjudications (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ServiceLineID int NOT NULL,
    OtherPayerID varchar(80), ProcCodeQualifier varchar(2), ProcCode varchar(48),
    PaidAmount decimal(18,2), PatientAmount decimal(18,2)
);

-- CAS adjustments of an OtherSubscribers row or of a LineAdjudications row.
CREATE TABLE Adjustments (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ParentID int NOT NULL,
    GroupCode varchar(2), ReasonCode varchar(5), Amount decimal(18,2), Quantity decimal(18,4)
);

CREATE TABLE EdiSegments (
    ID int IDENTITY(1,1) PRIMARY KEY,
    SegmentID char(3) NOT NULL,
    DEs varchar(4000), CompDelimiter char(1)
);

CREATE TABLE ClaimSegments (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ClaimID int NOT NULL,
    SegmentID char(3) NOT NULL,
    DEs varchar(4000), CompDelimiter char(1)
);

CREATE TABLE ClaimNotes (
    ID int IDENTITY(1,1) PRIMARY KEY,
    ClaimID int NOT NULL,
    RefCode char(3) NOT NULL,
    Description varchar(80)
);

-- The clinic's tables, named as EF Core names the sets and properties of userEntities2, and their seed.
CREATE TABLE "Admins" ("Id" serial PRIMARY KEY, "Name" text, "pass" text);
CREATE TABLE "Appointments" ("Id" serial PRIMARY KEY, "Number" int NOT NULL, "PatientID" int NOT NULL, "DocID" int NOT NULL, "Date" text);
CREATE TABLE "Clinics" ("Id" serial PRIMARY KEY, "Name" text, "longitude" float8, "latitude" float8, "city" text);
CREATE TABLE "Hospitals" ("Id" serial PRIMARY KEY, "Name" text, "longitude" float8, "latitude" float8, "city" text);
CREATE TABLE "Contacts" ("Id" serial PRIMARY KEY, "name" text, "Email" text, "Message" text);
CREATE TABLE "Disease" ("Id" serial PRIMARY KEY, "Name" text, "Description" text, "DateUpdated" text);
CREATE TABLE "Feedbacks" ("Id" serial PRIMARY KEY, "name" text, "Message" text);
CREATE TABLE "Status" ("Id" serial PRIMARY KEY, "User" text, "Pass" text, "Status1" text);
CREATE TABLE "Doctors" ("Id" serial PRIMARY KEY, "Name" text, "Password" text, "Email" text, "sex" text,
    "month" int NOT NULL, "day" int NOT NULL, "year" int NOT NULL, "Telephone_" text, "City" text, "Hospital" text, "Clinic" text,
    "latitude" float8 NOT NULL, "longitude" float8 NOT NULL, "NoOfAppointments" int NOT NULL, "AppointmentFee" int NOT NULL);
CREATE TABLE "Patients" ("Id" serial PRIMARY KEY, "Name" text, "Password" text, "Email" text, "sex" text, "Desease" text,
    "month" int NOT NULL, "day" int NOT NULL, "year" int NOT NULL, "Telephone_" text, "City" text,
    "latitude" float8 NOT NULL, "longitude" float8 NOT NULL, "first" int NOT NULL, "last" int NOT NULL);

INSERT INTO "Disease" ("Name", "Description", "DateUpdated") VALUES ('Influenza', 'A viral infection of the nose, throat and lungs.', '2026-12-13');
INSERT INTO "Admins" ("Name", "pass") VALUES ('admin', 'admin');
INSERT INTO "Status" ("User", "Pass", "Status1") VALUES ('admin', 'admin', 'admin');

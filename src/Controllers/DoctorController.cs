/*
 * Doctor-facing MVC actions for sign-up, profile viewing and self-update, feedback, contact
 * messages, username checks and the appointment list. Save creates a Doctor together with a Status
 * login row with role "doc", and adds Clinic or Hospital records when no existing name matches.
 * After sign-in, Session["user"] holds the doctor's integer Id, which the profile, feedback,
 * contact and appointment actions cast and look up. Status.User must mirror Doctor.Name, so any
 * name change rewrites both rows.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using RalteRex.Models;
using System.Data;
using Microsoft.EntityFrameworkCore;
using System.Web.UI;

namespace RalteRex.Controllers
{

    public class DoctorController : Controller
    {
        public ActionResult SignUp()
        {
            return View();
        }
        public ActionResult Save(Doctor d)
        {
            userEntities2 ctx = new userEntities2();
            Status s = new Status();
            // An empty clinic name skips this block. Otherwise, First throws when nothing matches,
            // and the catch builds a new clinic with zero coordinates.
            if (!(d.Clinic.Equals("")))
            {
                Clinic c = new Clinic();
                try
                {
                    // Contains matching means "Care" finds "City Care Clinic"; the first match is
                    // reused unchanged.
                    c = ctx.Clinics.First(x => x.Name.Contains(d.Clinic));
                }
                catch
                {
                    c.Name = d.Clinic;
                    c.city = d.City;
                    c.latitude = 0.0;
                    c.longitude = 0.0;
                    ctx.Clinics.Add(c);
                }
            }
            if (!(d.Hospital.Equals("")))
            {
                Hospital h = new Hospital();
                try
                {
                    h = ctx.Hospitals.First(x => x.Name.Contains(d.Hospital));
                }
                catch
                {
                    h.Name = d.Hospital;
                    h.city = d.City;
                    h.latitude = 0.0;
                    h.longitude = 0.0;
                    ctx.Hospitals.Add(h);
                }
            }
            // The form's Address field is prefixed to City. For example, Address "X St" and City
            // "Y" give "X St Y".
            d.City = Request["Address"] + " " + d.City;
            d.latitude = 0.0;
            d.longitude = 0.0;
            d.year = 0;
            d.day = 0;
            // Name is rebuilt from the fname and lname form fields. This value becomes
            // Status.User, which CheckUserName and the update actions match against.
            d.Name = Request["fname"] + " " + Request["lname"];
            d.NoOfAppointments = 0;
            d.Password = PasswordHash.Hash(d.Password);
            ctx.Doctors.Add(d);

            // The Status row stores the same hashed value as the doctor.
            s.Pass = d.Password;
            s.Status1 = "doc";
            s.User = d.Name;
            ctx.Status.Add(s);
            // One SaveChanges inserts any new clinic or hospital, the doctor and the Status row.
            // After it, d.Id holds the store-generated key used for the file names below.
            ctx.SaveChanges();
            for (int i = 0; i < Request.Files.Count; i++)
            {
                HttpPostedFileBase f = Request.Files[i];

                // Every uploaded file maps to the same "<Id>.jpg" path under ~/image/doc.
                string name = d.Id + ".jpg";

                f.SaveAs(Server.MapPath("~/image/doc/" + name));
            }
            Response.Write("<script language='javascript'>alert('Successfully Sign up');</script>");
            return RedirectToAction("../Home/Index");

        }
        public ActionResult login()
        {
            return View();
        }

        public ActionResult Doc2(Doctor p)
        {
            userEntities2 e = new userEntities2();
            // Doctors are listed by AppointmentFee, cheapest first.
            ViewBag.n = e.Doctors.OrderBy(x => x.AppointmentFee);
            return View("ViewDoc",p);

        }
        public ActionResult ViewDoc()
        {
            return View();
        }
        public ActionResult FeedBack(Doctor p)
        {
            ViewBag.n = p.Name;
            return View();
        }
        public ActionResult SaveFeedback(Feedback f)
        {
            userEntities2 e = new userEntities2();
            Doctor d = new Doctor();
            d.Id = (int)Session["user"];
            d = e.Doctors.First(x => x.Id == d.Id);
            // The feedback is stamped with the signed-in doctor's name, looked up from the session
            // Id.
            f.name = d.Name;
            e.Feedbacks.Add(f);
            e.SaveChanges();
            return RedirectToAction("FeedBack");
        }
        public ActionResult Contact()
        {
            return View();
        }
        public ActionResult SaveContact()
        {
            Contact c=new Contact();
            c.name=Request["name"];
            c.Email=Request["Email"];
            c.Message=Request["Message"];
            userEntities2 e=new userEntities2();
         
            e.Contacts.Add(c);
            // The contact message is saved before the doctor lookup, so it persists even if
            // Session["user"] is missing.
            e.SaveChanges();
            Doctor d=new Doctor();
            d.Id=(int)Session["user"];
            d = e.Doctors.First(x => x.Id == d.Id);
            return View("login", d);
        }


        public ActionResult Profile(int id)
        {
            userEntities2 e = new userEntities2();
            Doctor d = e.Doctors.First(x => x.Id == id);
            return View(d);

        }
        public ActionResult View4Update()
        {
            userEntities2 e = new userEntities2();
            Doctor d = new Doctor();
            d.Id = (int)Session["user"];
            d = e.Doctors.First(x => x.Id == d.Id);
            return View(d);
        }
        public ActionResult UpdateOccure(Doctor d)
        {
            userEntities2 db = new userEntities2();
            // The Id is taken from the session, so a doctor can only update their own record.
            d.Id = (int)Session["user"];
            Doctor doc = db.Doctors.First(x => x.Id == d.Id);
            // The password result is shared by Status.Pass and Doctor.Password so the two stay
            // equal.
            d.Password = PasswordHash.HashIfChanged(d.Password, doc.Password);
            // The Status row is found by the old trimmed name, before doc.Name is overwritten.
            Status s = db.Status.First(x => x.User.Trim().Equals(doc.Name.Trim()));

            s.User = d.Name;
            s.Pass = d.Password;
            db.Entry(s).State = EntityState.Modified;

            doc.Name = d.Name;
            doc.Hospital = d.Hospital;
            doc.Clinic = d.Clinic;
            doc.Email = d.Email;
            doc.Password = d.Password;
            doc.sex = d.sex;
            doc.month = d.month;
            doc.Telephone_ = d.Telephone_;
            doc.City = d.City;
            db.Entry(doc).State = EntityState.Modified;
            // The Status and Doctor changes commit together in one SaveChanges.
            db.SaveChanges();
            Doctor t = new Doctor();
            t.Id = (int)Session["user"];
            t = db.Doctors.First(x => x.Id == t.Id);

            return View("login",t);
            
            

        }
        /// <summary>
        /// Returns true when any Status row, of any role, already uses the name; any exception is
        /// reported as false.
        /// </summary>
        public JsonResult CheckUserName(string userName)
        {
            userEntities2 e = new userEntities2();
            try
            {
                var exist = e.Status.Any(x => x.User.Equals(userName));

                if (exist)
                {
                    return Json(true, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    return Json(false, JsonRequestBehavior.AllowGet); 

                }
            }
            catch (Exception ex)
            {
                return Json(false, JsonRequestBehavior.AllowGet); 

            }
        }
        public ActionResult AppointmentDetail()
        {
            userEntities2 u = new userEntities2();
            int id = (int)Session["user"];
            // Only appointments whose DocID equals the session Id are loaded, and ToList runs the
            // query before the view renders.
            List<Appointment> l = u.Appointments.Where(e => e.DocID == id).ToList();
            return View(l);
            
        }


    }
}

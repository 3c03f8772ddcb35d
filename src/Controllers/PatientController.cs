/*
 * Handles the patient side: sign-up, doctor listings, contact and feedback, profile edits and
 * appointment booking. Save writes a Patient row and a parallel Status row holding the same name,
 * password hash and role "pat"; HomeController.check logs in against that Status row. Most actions
 * cast Session["user"], set at login, to the patient Id and reload the Patient. The cast throws
 * when no one is logged in. UpdateOccure keeps the Status row in step with the Patient when the
 * name or password changes.
 */
using System;
using System.Linq;
using System.Web;
using RalteRex.Models;
using System.Web.Mvc;
namespace RalteRex.Controllers
{
    public class PatientController : Controller
    {
        public ActionResult SignUp()
        {
            return View();
        }
        [HttpPost]
        public ActionResult Save(Patient d)
        {
            Status s = new Status();
            // The posted address is put in front of the city with a space, e.g. Address "A" and
            // City "B" give "A B".
            d.City = Request["Address"] + " " + d.City;
            d.latitude = 0;
            d.longitude = 0;
            d.year = 0;
            d.day=0;
            d.Name = Request["fname"] + " " + Request["lname"];
            userEntities2 db = new userEntities2();
            // The hash is stored, and the same hash is copied into Status below so both rows
            // verify the same password.
            d.Password = PasswordHash.Hash(d.Password);
            db.Patients.Add(d);
            
            s.Pass = d.Password;
            s.Status1 = "pat";
            s.User = d.Name;
            db.Status.Add(s);
            
            // Saving before the file loop lets the file name use the Id read from the saved
            // patient.
            db.SaveChanges();
            for (int i = 0; i < Request.Files.Count; i++)
            {
                HttpPostedFileBase file = Request.Files[i];
                // Every uploaded file is written to the same path named after the patient Id.
                String un = d.Id + ".jpg";
                file.SaveAs(Server.MapPath("~/image/pat/" + un));

            }
            Response.Write("<script language='javascript'>alert('Successfully Sign up');</script>");
            return RedirectToAction("login", "Home");
        }
        public ActionResult login()
        {
            return View();
        }
        public ActionResult ViewRoute()
        {
            return View();
        }
        [HttpPost]
        public ActionResult Route(String nameC)
        {
            userEntities2 db = new userEntities2();
            Patient d = new Patient();
            // Unboxing a null Session value throws, so this action needs a logged-in patient.
            d.Id = (int)Session["user"];
            d = db.Patients.First(x => x.Id == d.Id);
            return View(d);
        }

        public ActionResult Doc()
        {
            userEntities2 db = new userEntities2();

            var docs = db.Doctors.Select(x => x);
            ViewBag.n = docs;
            return View("ViewRoute");
        }

        public ActionResult Doc1()
        {
            userEntities2 db = new userEntities2();

            var docs = db.Doctors.Select(x => x);
            ViewBag.n = docs;
            Patient d = new Patient();
            d.Id = (int)Session["user"];
            d = db.Patients.First(x => x.Id == d.Id);
            return View("ViewDoc",d);
        }
        public ActionResult Doc2()

        {
            userEntities2 db = new userEntities2();

            var docs = db.Doctors.OrderBy(x => x.AppointmentFee);
            ViewBag.n = docs;
            Patient d = new Patient();
            d.Id = (int)Session["user"];
            d = db.Patients.First(x => x.Id == d.Id);
            return View("ViewDoc",d);
        }
        public ActionResult Doc3()
        {
            userEntities2 db = new userEntities2();
            var d = new Patient();
            d.Id = (int)Session["user"];
            d = db.Patients.First(x => x.Id == d.Id);
            // Both bounds are strict. With first 100 and last 500, a fee of 300 is listed but a
            // fee of 100 or 500 is not.
            var c = db.Doctors.Where(e => e.AppointmentFee > d.first && e.AppointmentFee< d.last);
           
            ViewBag.n = c ;
            return View("ViewDoc",d);
        }
        public ActionResult ViewDoc()
        {

            return View();
        }



        public ActionResult Contact()
        {

            return View();
        }
        [HttpPost]
        public ActionResult SaveContact()
        {

            Contact c = new Contact();
            c.name = Request["name"];
            c.Email = Request["Email"];
            c.Message = Request["Message"];
            userEntities2 db = new userEntities2();
            db.Contacts.Add(c);
            db.SaveChanges();
            Patient d = new Patient();
            d.Id = (int)Session["user"];
            d = db.Patients.First(x => x.Id == d.Id);
            return View("login", d);
        }

        public ActionResult FeedBack(Patient p)
        {
            ViewBag.n = p.Name;
            return View();
        }

        [HttpPost]
        public ActionResult SaveFeedback(Feedback f)
        {
            userEntities2 db = new userEntities2();
            Patient d = new Patient();
            d.Id = (int)Session["user"];
            d = db.Patients.First(x => x.Id == d.Id);
            f.name = d.Name;
            db.Feedbacks.Add(f);
            db.SaveChanges();
            // Id and Name go out as route values, so FeedBack's Patient parameter binds Name for
            // ViewBag.n.
            return RedirectToAction("FeedBack", new { d.Id, d.Name });

        }
        [HttpPost]
        public ActionResult View4Update()
        {
            userEntities2 db = new userEntities2();
            Patient d = new Patient();
            d.Id = (int)Session["user"];
            d = db.Patients.First(x => x.Id == d.Id);
            return View(d);
        }


        [HttpPost]
        public ActionResult UpdateOccure(Patient d)
        {
            userEntities2 db = new userEntities2();
            int id = (int)Session["user"];
            var pat = db.Patients.First(x => x.Id == id);
            d.Password = PasswordHash.HashIfChanged(d.Password, pat.Password);
            // The lookup uses the patient's current name, before it is overwritten below. Trim
            // lets stored names with padding still match. First throws if no Status row matches.
            var status = db.Status.First(x => x.User.Trim().Equals(pat.Name.Trim()));
            // Status gets the new name and password value so the next login finds it by the new
            // name.
            status.User = d.Name;
            status.Pass = d.Password;
            db.Entry(status).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
            pat.Name = d.Name;
            pat.Email = d.Email;
            pat.Password = d.Password;
            pat.sex = d.sex;
            pat.Desease = d.Desease;
            pat.month = d.month;
            pat.Telephone_ = d.Telephone_;
            pat.City = d.City;
            pat.first = d.first;
            pat.last = d.last;

            // Both entities are marked Modified so the single SaveChanges writes Status and
            // Patient together.
            db.Entry(pat).State = Microsoft.EntityFrameworkCore.EntityState.Modified;
            db.SaveChanges();

            var pat1 = new Patient();
            pat1.Id = (int)Session["user"];
            pat1 = db.Patients.First(x => x.Id == pat1.Id);

            return View("login", pat1);
        }
        [HttpPost]
        public ActionResult SaveApp(int DID)
        {
            Appointment a = new Appointment();
            a.PatientID = (int)Session["user"];
            a.DocID = DID;
            var d = DateTime.Now;
            // Only the date part of now is kept, as a string, so all bookings made on one day
            // compare equal.
            a.Date=d.Date.ToString();
            a.Number = 1;
            userEntities2 db = new userEntities2();
            try { 
            // First throws when this patient has no appointment on that date, so the catch is the
            // path that books. If one already exists, nothing is saved, which limits a patient to
            // one booking per day.
            db.Appointments.First(x=>(x.Date.Equals(a.Date) && x.PatientID==a.PatientID));
            }
            catch
            {
                var Doc = db.Doctors.First(x=>x.Id==DID);
                // The doctor's counter rises in the same SaveChanges as the new appointment, and
                // About ranks doctors by this counter.
                Doc.NoOfAppointments = Doc.NoOfAppointments + 1;
                db.Appointments.Add(a);
                db.SaveChanges();

            }

            var pat1 = new Patient();
            pat1.Id = (int)Session["user"];
            pat1 = db.Patients.First(x => x.Id == pat1.Id);
            return View("login", pat1);

        }

        public ActionResult AppointmentDetail()
        {
            userEntities2 db = new userEntities2();
           int id= (int)Session["user"];
            // ToList runs the query here, so the view receives a materialized list.
            var al=db.Appointments.Where(e=>e.PatientID==id).ToList();
            return View(al);


        }

        public JsonResult CheckUserName(string userName)
        {
            userEntities2 db = new userEntities2();
            try
            {
                // Returns true when the name is already taken in Status. Any exception yields
                // false.
                var u = db.Status.Any(x => x.User.Equals(userName));
                if (u)
                {
                    return Json(true, JsonRequestBehavior.AllowGet);
                }
                else
                {
                    return Json(false, JsonRequestBehavior.AllowGet);
                }
            }
            catch (Exception)
            {
                return Json(false,JsonRequestBehavior.AllowGet);
            }
        }





    }
}

/*
 * Serves the public pages and the sign-in flow: a landing page, a doctor ranking, a doctor search,
 * and login and logout. check finds the Status row for the submitted name whose stored hash
 * verifies the password. It then uses that row's role string to load the matching Patient, Doctor
 * or Admin row. The row's Id and the role go into Session, where later actions read them back. Any
 * exception inside check, including First finding no match, lands in the catch and sends the user
 * back to login.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using RalteRex.Models;
namespace RalteRex.Controllers
{
    public class HomeController : Controller
    {
        public ActionResult Index()
        {
            userEntities2 db = new userEntities2(); 
            // First throws when the Diseases table is empty, so the home page needs at least one
            // disease row.
            var disease = db.Diseases.First();
            ViewBag.n = db.Feedbacks;
       
            return View(disease);

        }
        public ActionResult About()
        { 
            userEntities2 db = new userEntities2();
           // Sorted descending so the doctor with the most booked appointments comes first.
           var doc= db.Doctors.OrderByDescending(x=>x.NoOfAppointments);

              return View(doc);

         
        }
        public ActionResult Contact()
        {
           
            return View();
        }

        public ActionResult login()
        {
            return View();
        }
        [HttpPost]
        public ActionResult check()
        {
            userEntities2 db = new userEntities2(); 
            var uname = Request["name"];
            var password = Request["pass"];
          

            try
            {
                // AsEnumerable moves filtering into memory so PasswordHash.Verify can run on each
                // stored hash. Among several rows with the same user name, the first whose hash
                // verifies wins. If none verifies, First throws and control goes to the catch.
                Status s = db.Status.Where(x => x.User.Equals(uname)).AsEnumerable().First(x => PasswordHash.Verify(password, x.Pass));

                // Only "pat" and "doc" are tested; any other role string falls through to the
                // admin branch.
                if (s.Status1.Equals("pat"))
                {
                    Patient p = db.Patients.Where(x => x.Name.Equals(uname)).AsEnumerable().First(x => PasswordHash.Verify(password, x.Password));
                    Session["user"] = p.Id;
                    Session["role"] = s.Status1;
                  
                    return View("../Patient/login",p);
                }
                else if (s.Status1.Equals("doc"))
                {
                    Doctor doc = db.Doctors.Where(x => x.Name.Equals(uname)).AsEnumerable().First(x => PasswordHash.Verify(password, x.Password));
                    Session["user"] = doc.Id;
                    Session["role"] = s.Status1;
               
                    return View("../Doctor/login",doc);
                }
                else
                {
                    // Unlike the other branches, admins are matched by comparing the stored pass
                    // directly with the submitted password inside the query.
                    Admin ad = db.Admins.First(x=>(x.Name.Equals(uname) && x.pass.Equals(password)));
                    Session["user"] = ad.Id;
                    Session["role"] = s.Status1;
                  
                    return View("../Admin/index", ad);
                }

            }
            catch
            {
                // TempData keeps the value across the redirect so the login view can read it once.
                TempData["n"] = "i m";
                return RedirectToAction("login");

            }


        }
        public ActionResult logout()
        {
            Session["user"] = null;
            // RemoveAll clears the stored values, and Abandon ends the session so the next request
            // starts a new one.
            Session.Contents.RemoveAll();
            Session.Abandon();
            return View("login");
        }

        public ActionResult search1(String s)
        {
            userEntities2 db = new userEntities2();

            // Matches a doctor when the term appears as a substring of any of the four columns.
            var results = (from e in db.Doctors
                           where (e.Name.Contains(s) || e.City.Contains(s) || e.Clinic.Contains(s) || e.Hospital.Contains(s))
                           select e);
            ViewBag.n = results;
            return View("Search");
        }

        public ActionResult Search()
        {

            return View();
        }

        public ActionResult multiImage(Disease d)
        {
            return View(d);
        }

    }
}

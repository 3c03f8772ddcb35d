/*
 * Admin-side MVC actions for listing, ordering, deleting and updating doctors, saving diseases
 * with images, and editing the signed-in admin. Each action that touches data opens its own
 * userEntities2 context and saves through it. Session["user"] holds the signed-in admin's integer
 * Id, and the mutating actions also require Session["role"] to be "admin". Login accounts live in
 * Status rows matched by user name, so any change to a doctor or admin name or password must also
 * rewrite the matching Status row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using RalteRex.Models;
using System.Data;
using Microsoft.EntityFrameworkCore;

namespace RalteRex.Controllers
{
    public class AdminController : Controller
    {
        // GET: /Admin/
        public ActionResult index(Admin e)
        {
            return View(e);
        }
        public ActionResult UserProfile()
        {
            return View();
        }
        public ActionResult AdminHome()
        {
            return View();
        }
        public ActionResult AddDoc()
        {
            return View();
        }
        public ActionResult AddDis()
        {

            return View();
        }
        public ActionResult SaveDis(Disease d)
        {
            // Calling "admin".Equals on the literal means a missing (null) role is simply unequal
            // and never throws; anyone who is not an admin is sent to Home/login.
            if (!"admin".Equals(Session["role"]))
            {
                return RedirectToAction("login", "Home");
            }
            userEntities2 e = new userEntities2();
                d.Id = 1;
                // Convert.ToString formats the UTC time as text using the current culture's
                // format.
                d.DateUpdated = Convert.ToString(DateTime.UtcNow);
                // Setting the state to Modified makes SaveChanges update the existing row with
                // this Id instead of inserting a new one.
                e.Entry(d).State = EntityState.Modified;
                e.SaveChanges();


                // Uploaded files are named from the disease Id and the upload index. For example,
                // with Id 1 the second file becomes "1_1.jpg" under ~/image/dis.
                for (int i = 0; i < Request.Files.Count; i++)
                {
                    HttpPostedFileBase f = Request.Files[i];

                    string name = d.Id + "_" + i + ".jpg";

                    f.SaveAs(Server.MapPath("~/image/dis/" + name));
                }
                Response.Write("<script language='javascript'>alert('Successfully Disease Add');</script>");
                return RedirectToAction("AddDis");
            
        }
        public ActionResult ViewDoc()
        {
            return View();
        }
        public ActionResult Doc()
        {
            userEntities2 e = new userEntities2();
            // ViewBag.n receives a query that has not run yet; it executes when the ViewDoc view
            // enumerates it.
            ViewBag.n = from x in e.Doctors
                        select x;
            return View("ViewDoc");

        }
        public ActionResult DocRates()
        {
            userEntities2 e = new userEntities2();

            // Feeds the same ViewDoc view as Doc, but sorted by NoOfAppointments from highest to
            // lowest.
            ViewBag.n = e.Doctors.OrderByDescending(x => x.NoOfAppointments);
            return View("ViewDoc");

        }
        public ActionResult DelDoc()
        {
            return View();
        }

        public ActionResult ViewForDoc()
        {
            userEntities2 e = new userEntities2();
            var r = from x in e.Doctors
                    select x;
            return View("DelDoc",r);
        }
        [HttpPost]
        public ActionResult DeletionDocOccure(Doctor d)
        {
            if (!"admin".Equals(Session["role"]))
            {
                return RedirectToAction("login", "Home");
            }
            userEntities2 e = new userEntities2();
            // First throws if no doctor has the posted Id, so nothing is removed.
            Doctor doc = e.Doctors.First(x => x.Id == d.Id);
            e.Doctors.Remove(doc);
            // The login row is found by role "doc" and by trimmed name equality. Both removals are
            // committed by one SaveChanges, and if First throws here, neither is saved.
            e.Status.Remove(e.Status.First(x => x.Status1.Equals("doc") && x.User.Trim().Equals(doc.Name.Trim())));
            e.SaveChanges();
            return RedirectToAction("ViewForDoc");

        }
        public ActionResult UpdateAdmin()
        {
            userEntities2 e = new userEntities2();
            Admin a = new Admin();
            a.Id =(int)Session["user"];
            a = e.Admins.First(x => x.Id == a.Id);
            // The admin's Status row is matched by name and handed to the view through TempData.
            TempData["n"] = (e.Status.First(x => x.User.Equals(a.Name)));
            return View(a);

        }

        public ActionResult Edit(Admin e,Status s)
        {
            if (!"admin".Equals(Session["role"]))
            {
                return RedirectToAction("login", "Home");
            }
            // The Id comes from the session rather than the form, so only the signed-in admin's
            // own record is updated.
            e.Id = (int)Session["user"];
            s.User = e.Name;
            s.Pass = e.pass;
            userEntities2 db = new userEntities2();
            // The stored name is read before the Admin row is changed, so the Status row is found
            // by the old name. For example, renaming "a" to "b" locates Status "a", which is then
            // saved as "b".
            string name = db.Admins.Where(x => x.Id == e.Id).Select(x => x.Name).First();
            s.Id = db.Status.Where(x => x.User.Equals(name)).Select(x => x.Id).First();
            // The posted Status is attached as Modified, so every column is overwritten with the
            // posted values plus the User, Pass and Id set above.
            db.Entry(s).State = EntityState.Modified;
            db.SaveChanges();
            db.Entry(e).State = EntityState.Modified;
            db.SaveChanges();
            e = db.Admins.First(x => x.Id == e.Id);
            return View("index",e);
           
        }
        public ActionResult UpdateDoc()
        {
            return View();
        }
        public ActionResult Alldoc4Update()//all doctors to view for update
        {
            userEntities2 e = new userEntities2();
            var r = from x in e.Doctors
                    select x;
            return View("UpdateDoc",r);
        }
        public ActionResult View4Update(Doctor d)//view doc for update
        {

            return View(d);
        }
        public ActionResult UpdateOccure(Doctor d)// occure updatation of doctor
        {
            if (!"admin".Equals(Session["role"]))
            {
                return RedirectToAction("login", "Home");
            }
            userEntities2 db = new userEntities2();
            Doctor doc = db.Doctors.First(x => x.Id == d.Id);
            // The posted password and the stored one both go through HashIfChanged, and the result
            // is written to Status.Pass and Doctor.Password so the two stay identical.
            d.Password = PasswordHash.HashIfChanged(d.Password, doc.Password);
            // The Status row is looked up by the doctor's old trimmed name before the rename is
            // applied.
            Status s = db.Status.First(x => x.User.Trim().Equals(doc.Name.Trim()));
            
                s.User = d.Name;
                s.Pass = d.Password;
                db.Entry(s).State = EntityState.Modified; 
            
                // Only these fields are copied onto the tracked doctor; others such as
                // NoOfAppointments keep their stored values.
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
                // A single SaveChanges commits the Status and Doctor changes together.
                db.SaveChanges();
                Admin a = new Admin();
                a.Id = (int)Session["user"];
                a = db.Admins.First(x => x.Id == a.Id);
                
                return View("index",a);
               


            

        }



    }
}

/*
 * Reads listdata.xml through FileLoader and maps each lesson element to a Lesson. Display strings
 * and image names are built from the same values, and convertRateToString turns the numeric rate
 * into a difficulty word.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Xml.Linq;

using Xamarin.Forms;

namespace HowToDraw
{
	public class XmlTools
	{
			public XmlTools ()
			{
			}

		public List<Lesson> loadLessonsFromXML(){

			var fileData = DependencyService.Get<FileLoader> ().LoadFileAsText ("listdata.xml");

			XDocument doc = XDocument.Parse (fileData);

			// Descendants matches lesson elements at any depth. A missing attribute or child makes
			// Value fail on null, and non-numeric text makes ToInt16 throw, so one bad entry fails
			// the whole load.
			var lessons = (from c in doc.Descendants ("lesson")
					   select new Lesson
					   { 
						   id =  Convert.ToInt16(c.Attribute ("id").Value),
						   name = c.Element ("name").Value,
						   steps = Convert.ToInt16(c.Element ("steps").Value),
						   stepsString = c.Element ("steps").Value + " steps",
						   rate = Convert.ToInt16(c.Element ("rate").Value),
                           rateString = convertRateToString(Convert.ToInt16(c.Element("rate").Value)),
						   rateImage = "rate" + c.Element("rate").Value,
						   order = Convert.ToInt16(c.Element("order").Value),
						   lockId = Convert.ToInt16(c.Element ("lock").Value),
                           iconImage = "icon" + c.Attribute("id").Value


					   }).ToList ();

			return lessons;


		}

        public String convertRateToString(int rate)
        {

            // Rates outside 1 to 5 return this empty string.
            string value = "";

            switch (rate)
            {
                case 1:
                    value = "simple";
                    break;
                case 2:
                    value = "easy";
                    break;
                case 3:
                    value = "normal";
                    break;
                case 4:
                    value = "hard";
                    break;
                case 5:
                    value = "expert";
                    break;
            }

            return value;
        }

	}
}

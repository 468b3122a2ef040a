/*
 * Converts between the framework's Wine objects and the VinoXml wine document that XmlSerializer
 * reads and writes. Export uses the Set* helpers to copy a Wine's fields into the document passed
 * to the constructor, stamps generator metadata and serializes the result to a UTF-8 file. GetWine
 * goes the other way. It first rewrites the file's root element to carry namespace declarations,
 * then deserializes it and builds a new Wine in the given Cellar. Country, area, grape,
 * appellation and owner items are looked up by name and created when missing. The colour, grape
 * and apogee mappings on the two sides mirror each other.
 */
#region

using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using MibeTo.Framework;
using MibeTo.Framework.Core;
using MibeTo.Framework.VinoXml;

#endregion
namespace MibeTo.Framework.Factory {
  class VinoXmlFactory
  {
    /// <summary>
    /// Years at or below this value count as unset. Export writes 1700 in their place for the
    /// vintage and skips the apogee, so a Wine with Year 0 exports as "1700" and imports back with
    /// Year 1700.
    /// </summary>
    private const int MIN_YEAR = 1700;
    private const string NONE = "None";

    /// <summary>
    /// Export writes into the nested members of this document in place rather than creating a new
    /// document.
    /// </summary>
    private global::MibeTo.Framework.VinoXml.wine m_wxml = null;
    /// <summary>
    /// Source wine for Export; GetWine ignores both fields and works only from its own arguments.
    /// </summary>
    private global::MibeTo.Framework.Core.Wine m_wine = null;

    /// <summary>
    /// Only Export reads the two stored references, so a factory used just for GetWine does not
    /// depend on them.
    /// </summary>
    public VinoXmlFactory(global::MibeTo.Framework.VinoXml.wine wxml, global::MibeTo.Framework.Core.Wine wine)
    {
      m_wxml = wxml;
      m_wine = wine;
    }

    /// <summary>
    /// Overwrites filePath with the serialized document. Name and Comment are trimmed, so both must
    /// be non-null. Each Set* step writes a different part of the document (type, variety, vintage,
    /// producer, origin), so their order does not affect the result.
    /// </summary>
    public void Export(string filePath)
    {
        XmlSerializer xs = new XmlSerializer(typeof(global::MibeTo.Framework.VinoXml.wine));

        m_wxml.name = m_wine.Name.Trim();
        m_wxml.notes = m_wine.Comment.Trim();

        SetWineType(m_wine, m_wxml);
        SetVariety(m_wine, m_wxml);
        SetVintage(m_wine, m_wxml);
        SetReseller(m_wine, m_wxml);
        SetProducer(m_wine, m_wxml);
        SetOrigin(m_wine, m_wxml);

        // Generator metadata is rewritten on every export, so its timestamps reflect the latest
        // call.
        m_wxml.generator.email = "support@vintner-tools.example";
        m_wxml.generator.gendatetime = DateTime.Now;
        m_wxml.generator.gendatetimeUtc = DateTime.UtcNow;
        m_wxml.generator.genname = "MibeTo Home Edition - version 0.5.0.2600";
        m_wxml.generator.gentype = global::MibeTo.Framework.VinoXml.gentype.Cellar_Book_Software;
        m_wxml.generator.xmlschemaversion = "1.0";
        m_wxml.generator.xmlschema = "vinoxml.xsd";

        // Append is false, so any existing file is replaced. The using block closes the writer
        // even if Serialize throws.
        using (StreamWriter sw = new StreamWriter(filePath, false, System.Text.Encoding.UTF8))
        {
          xs.Serialize(sw, m_wxml);
        }
    }

    /// <summary>
    /// Appellation and area are written only when they are not the shared Empty instances. The test
    /// is by reference, so a distinct object with an empty name is still written.
    /// </summary>
    private void SetOrigin(global::MibeTo.Framework.Core.Wine w, global::MibeTo.Framework.VinoXml.wine wxml)
    {
      if (Object.ReferenceEquals(w.Appellation, global::MibeTo.Framework.Core.Name.Empty) == false)
      {
        wxml.origin.wineregion = w.Appellation.Name.Trim();
      }
      if (Object.ReferenceEquals(w.Area, global::MibeTo.Framework.Core.Area.Empty) == false)
      {
        wxml.origin.geographicregion = w.Area.Name.Trim();
      }
      // The country code is looked up from the trimmed country name, with FRA passed as the second
      // argument; the trimmed name is also written next to the code.
      global::MibeTo.Framework.Core.IsoCode isocode = new global::MibeTo.Framework.Core.IsoCode();
      global::MibeTo.Framework.VinoXml.countrycode c = isocode.GetIsoCode(w.Country.Name.Trim(), global::MibeTo.Framework.VinoXml.countrycode.FRA);
      wxml.origin.country.countrycode = c;
      wxml.origin.country.name = w.Country.Name.Trim();
      isocode.Clear();
      wxml.origin.vineyard = string.Empty;
    }

    /// <summary>
    /// Does nothing when the owner is the Empty instance, leaving the producer element as passed
    /// in. The same email, fax, phone and web values go into both contact.communication and
    /// producer.communication. GetWine reads website back from producer.communication and the other
    /// three from contact.communication.
    /// </summary>
    private void SetProducer(global::MibeTo.Framework.Core.Wine w, global::MibeTo.Framework.VinoXml.wine wxml)
    {
      global::MibeTo.Framework.Core.Owner owner;

      owner = w.Owner;

      if (Object.ReferenceEquals(owner, global::MibeTo.Framework.Core.Owner.Empty) == false)
      {
        wxml.producer.refcode = "";
        wxml.producer.name = owner.Name.Trim();
        wxml.producer.contact.name = owner.Name.Trim();
        wxml.producer.contact.communication.email = owner.Email.Trim();
        wxml.producer.contact.communication.faxsimile = owner.Fax.Trim();
        wxml.producer.contact.communication.telephone = owner.Phone.Trim();
        wxml.producer.contact.communication.website = owner.Web.Trim();
        wxml.producer.communication.email = owner.Email.Trim();
        wxml.producer.communication.faxsimile = owner.Fax.Trim();
        wxml.producer.communication.telephone = owner.Phone.Trim();
        wxml.producer.communication.website = owner.Web.Trim();
        wxml.producer.address.city = owner.City.Trim();
        wxml.producer.address.postalcode = owner.ZipCode.Trim();
        wxml.producer.address.street1 = owner.Address1.Trim();
        wxml.producer.address.street2 = owner.Address2.Trim();
      }
    }

    private void SetReseller(global::MibeTo.Framework.Core.Wine w, global::MibeTo.Framework.VinoXml.wine wxml)
    {
    }

    /// <summary>
    /// Fills the vintage's year, bottle price, apogee, grape and label image. Currency is always
    /// EUR, price type is always discountedPrice and size is always 750 ml, whatever the wine
    /// holds.
    /// </summary>
    private void SetVintage(global::MibeTo.Framework.Core.Wine w, global::MibeTo.Framework.VinoXml.wine wxml)
    {
      global::MibeTo.Framework.VinoXml.grapevarity gvar;
      global::MibeTo.Framework.Core.TypeOfWine c;
      string extension;
      System.Drawing.Image image;

      // Year 1995 is written as "1995"; Year 0, or any value up to 1700, becomes "1700".
      if (w.Year > MIN_YEAR)
      {
        wxml.vintage.year = w.Year.ToString();
      }
      else
      {
        wxml.vintage.year = MIN_YEAR.ToString();
      }

      wxml.vintage.bottle.price.currencycode = global::MibeTo.Framework.VinoXml.currencycode.EUR;
      wxml.vintage.bottle.price.pricevalue = System.Convert.ToDecimal(w.BuyPrice);
      wxml.vintage.bottle.price.pricetype = global::MibeTo.Framework.VinoXml.pricetype.discountedPrice;

      // Apogee is written only when both bounds are after 1700. A wine with BestMin 2010 and
      // BestMax 0 therefore exports no apogee years at all.
      if (w.BestMin > MIN_YEAR &&
          w.BestMax > MIN_YEAR)
      {
        wxml.vintage.bottle.apogee.firstyear = w.BestMin.ToString();
        // The best year is set equal to the first year; on import only firstyear and pastyear are
        // read back.
        wxml.vintage.bottle.apogee.bestyear = w.BestMin.ToString();
        wxml.vintage.bottle.apogee.pastyear = w.BestMax.ToString();
      }

      wxml.vintage.bottle.size = global::MibeTo.Framework.VinoXml.size._750ml;

      // Only the main grape is exported, as a single grapevarity at 100 percent; GetWine reads
      // back only cuvee[0].
      c = w.Cepage;

      if (Object.ReferenceEquals(c, global::MibeTo.Framework.Core.TypeOfWine.Empty) == false)
      {
        gvar = new global::MibeTo.Framework.VinoXml.grapevarity();

        gvar.name = c.Name.Trim();
        gvar.percentage = 100;

        wxml.vintage.cuvee.Add(gvar);
      }

      // The label image is embedded as bytes, with its pixel size formatted as "(width,height)",
      // e.g. "(300,450)" for a 300 by 450 image.
      if (w.HasImage())
      {
        extension = string.Empty;
        wxml.vintage.bottlelabel.imageembedded.imagemode = global::MibeTo.Framework.VinoXml.imagemode.RGB;
        image = w.Image.GetImage();
        wxml.vintage.bottlelabel.imageembedded.imagesize = "(" + image.Width + "," + image.Height + ")";
        wxml.vintage.bottlelabel.imageembedded.imagedata = ImageToBase64.GetBytesFromImage(image);

        // The format is chosen by comparing RawFormat GUIDs. For anything other than BMP, GIF, PNG
        // or JPEG, the whole imageembedded element is set to null, even though its data was
        // already filled.
        if (image.RawFormat.Guid == ImageFormat.Bmp.Guid)
        {
          wxml.vintage.bottlelabel.imageembedded.imageformat = global::MibeTo.Framework.VinoXml.imageformat.BMP;
          extension = ".bmp";
        }
        else if (image.RawFormat.Guid == ImageFormat.Gif.Guid)
        {
          wxml.vintage.bottlelabel.imageembedded.imageformat = global::MibeTo.Framework.VinoXml.imageformat.GIF;
          extension = ".gif";
        }
        else if (image.RawFormat.Guid == ImageFormat.Png.Guid)
        {
          wxml.vintage.bottlelabel.imageembedded.imageformat = global::MibeTo.Framework.VinoXml.imageformat.PNG;
          extension = ".png";
        }
        else if (image.RawFormat.Guid == ImageFormat.Jpeg.Guid)
        {
          wxml.vintage.bottlelabel.imageembedded.imageformat = global::MibeTo.Framework.VinoXml.imageformat.JPEG;
          extension = ".jpg";
        }
        else
        {
          wxml.vintage.bottlelabel.imageembedded = null;
        }

        if (wxml.vintage.bottlelabel.imageembedded != null)
        {
          // The file name is the untrimmed wine name plus the detected extension, so a wine named
          // "Margaux" with a JPEG label gets "Margaux.jpg".
          wxml.vintage.bottlelabel.imageembedded.imagefilename = w.Name + extension;
        }
        // The image is disposed once its size and bytes have been read.
        image.Dispose();
      }
    }

    /// <summary>
    /// The wine is not consulted here; only MakeSchemaCompliant is applied to the variety element.
    /// </summary>
    private void SetVariety(global::MibeTo.Framework.Core.Wine w, global::MibeTo.Framework.VinoXml.wine wxml)
    {
      wxml.variety.MakeSchemaCompliant();
    }

    /// <summary>
    /// Maps each listed colour onto one winetype; any colour without a case, such as Misc, becomes
    /// Other. GetWine applies the inverse mapping, turning Other back into Misc.
    /// </summary>
    private void SetWineType(global::MibeTo.Framework.Core.Wine w, global::MibeTo.Framework.VinoXml.wine wxml)
    {
      global::MibeTo.Framework.VinoXml.winetype t;

      switch (w.WineColor)
      {
        case global::MibeTo.Framework.Core.ColorType.Red:
          t = global::MibeTo.Framework.VinoXml.winetype.Red_wine;
          break;
        case global::MibeTo.Framework.Core.ColorType.Rosy:
          t = global::MibeTo.Framework.VinoXml.winetype.Rosé_wine;
          break;
        case global::MibeTo.Framework.Core.ColorType.White:
          t = global::MibeTo.Framework.VinoXml.winetype.White_wine;
          break;
        case global::MibeTo.Framework.Core.ColorType.Yellow:
          t = global::MibeTo.Framework.VinoXml.winetype.Champagne_Brut;
          break;
        case global::MibeTo.Framework.Core.ColorType.LiqueurLike:
          t = global::MibeTo.Framework.VinoXml.winetype.Moelleux;
          break;
        default :
          t = global::MibeTo.Framework.VinoXml.winetype.Other;
          break;
      }
      wxml.winetype.winetype = t;
    }

    /// <summary>
    /// Copies the file line by line to filePath + ".tmp", replacing any line that starts with
    /// "&lt;wine&gt;" by a root tag with the schema, schema-instance and default VinoXml namespace
    /// declarations. Only a root written exactly as "&lt;wine&gt;" at the start of a line is
    /// changed; an indented root, or one that already has attributes, passes through unchanged.
    /// </summary>
    private void EnsureFileDefinition(string filePath)
    {
      using (StreamReader fe = new StreamReader(filePath, System.Text.Encoding.UTF8))
      {
        using (StreamWriter sw = new StreamWriter(filePath + ".tmp", false, System.Text.Encoding.UTF8))
        {
          string line = null;
          while((line = fe.ReadLine()) != null)
          {
            if (line.StartsWith("<wine>"))
            {
              line = "<wine xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns=\"http://www.vinoxml.org/XMLschema\">";
            }
            sw.WriteLine(line);
          }
        }
      }
      // The copy runs only after both using blocks have closed, because until then the original
      // file is still open for reading.
      File.Copy(filePath + ".tmp", filePath, true);
      File.Delete(filePath + ".tmp");
    }

    /// <summary>
    /// Returns a new Wine created in cellar and saved, or null if deserializing or mapping fails.
    /// The input file is rewritten in place before parsing. Because EnsureFileDefinition runs
    /// outside the try, a missing or unreadable file throws to the caller instead of returning
    /// null.
    /// </summary>
    public Wine GetWine(string filePath, Cellar cellar)
    {
      EnsureFileDefinition(filePath);

      XmlSerializer xs = new XmlSerializer(typeof(MibeTo.Framework.VinoXml.wine));
      global::MibeTo.Framework.VinoXml.wine wxml = new MibeTo.Framework.VinoXml.wine();
      global::MibeTo.Framework.Core.Wine wine = null;
      XmlReader reader = null;

      try
      {
        // With XmlResolver set to null, external resources named by the document are not fetched
        // while reading.
        reader = new XmlTextReader(filePath) { XmlResolver = null };
        wxml = (global::MibeTo.Framework.VinoXml.wine)xs.Deserialize(reader);
        {
          // The wine is created first and its linked items are then resolved by name. Each lookup
          // may create and save cellar items, even if a later step fails and the wine is
          // discarded.
          wine = (global::MibeTo.Framework.Core.Wine)cellar.CreateItem(ObjectType.Wine);

          wine.Name = wxml.name;
          wine.Comment = wxml.notes;
          {
            try
            {
              // A year string that is not a valid UInt16, e.g. "1999a" or "70000", makes the
              // conversion throw, and Year becomes 0.
              wine.Year = System.Convert.ToUInt16(wxml.vintage.year);
            }
            catch
            {
                wine.Year = 0;
            }
          }
          {
            try
            {
              wine.BuyPrice = System.Convert.ToSingle(wxml.vintage.bottle.price.pricevalue);
            }
            catch
            {
              wine.BuyPrice = 0;
            }
          }
          {
            // Inverse of SetWineType: each known winetype maps back to its colour, and any other
            // value, including Other, becomes Misc.
            if (wxml.winetype.winetype == winetype.Red_wine)
            {
              wine.WineColor = ColorType.Red;
            }
            else if (wxml.winetype.winetype == winetype.Rosé_wine)
            {
              wine.WineColor = ColorType.Rosy;
            }
            else if (wxml.winetype.winetype == winetype.White_wine)
            {
              wine.WineColor = ColorType.White;
            }
            else if (wxml.winetype.winetype == winetype.Champagne_Brut)
            {
              wine.WineColor = ColorType.Yellow;
            }
            else if (wxml.winetype.winetype == winetype.Moelleux)
            {
              wine.WineColor = ColorType.LiqueurLike;
            }
            else
            {
              wine.WineColor = ColorType.Misc;
            }
          }
          {
            // GetItem returns null for a missing or blank name, so Country, Area, Cepage and
            // Appellation can end up null here.
            wine.Country = (Country)GetItem(cellar, ObjectType.Country, wxml.origin.country.name);
          }
          {
              wine.Area = (Area)GetItem(cellar, ObjectType.Area, wxml.origin.geographicregion);
          }
          {
              // Only the first grape of the cuvee list is imported.
              if (wxml.vintage.cuvee.Count > 0)
              {
                wine.Cepage = (TypeOfWine)GetItem(cellar, ObjectType.TypeOfWine, wxml.vintage.cuvee[0].name);
              }
          }
          {
            wine.Appellation = (Name)GetItem(cellar, ObjectType.Name, wxml.origin.wineregion);
          }
          {
            // A null firstyear converts to 0. An unparsable one throws, the exception is ignored,
            // and BestMin keeps the value the new wine was created with; pastyear below is handled
            // the same way.
            try
            {
              wine.BestMin = Convert.ToUInt16(wxml.vintage.bottle.apogee.firstyear);
            }
            catch
            {
            }
          }
          {
            try
            {
              wine.BestMax = Convert.ToUInt16(wxml.vintage.bottle.apogee.pastyear);
            }
            catch
            {
            }
          }
          // An owner is reused when one with the same name, ignoring case, already exists. Only
          // otherwise is a new owner built from the producer's details and saved.
          if (wxml.__producer != null && wxml.__producer.__name != null)
          {
            {
              Owner o = GetOwner(cellar, wxml.__producer.__name);
              if (o == null)
              {
                o = (Owner)cellar.CreateItem(ObjectType.Owner);
                o.Name = wxml.producer.name;
                o.Email = wxml.producer.contact.communication.email;
                o.Fax = wxml.producer.contact.communication.faxsimile;
                o.Phone = wxml.producer.contact.communication.telephone;
                o.Web = wxml.producer.communication.website;
                o.City = wxml.producer.address.city;
                o.ZipCode = wxml.producer.address.postalcode;
                o.Address1 = wxml.producer.address.street1;
                o.Address2 = wxml.producer.address.street2;
                o.Save();
              }
              wine.Owner = o;
            }
          }
          // Any error while importing the image is swallowed, so the wine is still saved, just
          // without a label.
          try
          {
            if (wxml.vintage.__bottlelabel != null &&
                wxml.vintage.bottlelabel.__imageembedded != null &&
                wxml.vintage.__bottlelabel.__imageembedded.__imagedata != null)
            {
              MemoryStream ms;
              Bitmap image;
              MibeTo.Framework.Core.Image image1;
              FileInfo fi;

              // The embedded bytes are decoded and saved to temp.tmp in the current working
              // directory. The image is attached only when that file is at most 63 * 1024 = 64512
              // bytes; larger images are left out, and the temporary file is deleted in both
              // cases.
              ms = new MemoryStream(wxml.vintage.bottlelabel.imageembedded.imagedata);
              image = (Bitmap)Bitmap.FromStream(ms);
              image.Save("temp.tmp");
              ms.Close();
              image.Dispose();
              image1 = (MibeTo.Framework.Core.Image)cellar.CreateItem(ObjectType.Image);
              fi = new FileInfo("temp.tmp");
              // Max size to import in DB
              if (fi.Length <= 63 * 1024)
              {
                image1.SetPath("temp.tmp");
                image1.Save();
                wine.Image = image1;
              }
              File.Delete("temp.tmp");
            }
          }
          catch(Exception ex)
          {
            ex.ToString();
          }
        }
      }
      catch
      {
        wine = null;
      }
      finally
      {
        // The reader is closed on every path. The wine is saved here once, after all of its fields
        // have been set.
        if (reader != null)
        {
          reader.Close();
          reader = null;
        }
        if (wine != null)
        {
          wine.Save();
        }
      }
      return wine;
    }

    /// <summary>
    /// Searches the cellar's collection for ot by exact name, ignoring case, and the first match
    /// wins; importing "Bordeaux" when "bordeaux" exists reuses that item. With no match, a new
    /// item of that type is created, given the untrimmed name and saved. A null or whitespace-only
    /// name returns null without creating anything.
    /// </summary>
    private BaseItem GetItem(Cellar cellar, ObjectType ot, string name)
    {
      BaseItem item = null;

      if (name == null || name.Trim().Length == 0)
      {
        return item;
      }
      else
      {
        ObjectCollection c;

        c = cellar.GetCollection((ushort)ot);

        if (c != null)
        {
          for (int i = 0; i < c.Count; i++)
          {
            if (((BaseItem)c[i]).Name.ToLower() == name.ToLower())
            {
              item = (BaseItem)c[i];
              break;
            }
          }
        }
        if (item == null)
        {
          item = (BaseItem)cellar.CreateItem(ot);
          item.Name = name;
          item.Save();
        }
      }
      return item;
    }

    /// <summary>
    /// Uses the same case-insensitive exact-name search as GetItem but never creates an owner: it
    /// returns null when nothing matches. An empty name is searched for rather than rejected.
    /// </summary>
    private global::MibeTo.Framework.Core.Owner GetOwner(global::MibeTo.Framework.Core.Cellar cellar, string name)
    {
      global::MibeTo.Framework.Core.Owner owner = null;

      if (name == null)
      {
        return owner;
      }
      else
      {
        ObjectCollection c;

        c = cellar.GetCollection((ushort)ObjectType.Owner);

        if (c != null)
        {
          for (int i = 0; i < c.Count; i++)
          {
            if (((Owner)c[i]).Name.ToLower() == name.ToLower())
            {
              owner = (Owner)c[i];
              break;
            }
          }
        }
      }
      return owner;
    }
  }
}

// Stand-in for the phone's address book plugin: the address book is contacts.txt in the working
// folder, one contact a line: first name, last name, then one or more phone numbers, by commas.
using System.Collections.Generic;
using System.IO;
using System.Linq;

public class Contact
{
    public string FirstName;
    public string LastName;
    public List<string> Phones;
}

public static class Contacts
{
    public static List<Contact> ContactsList = new List<Contact>();

    public static void LoadContactList()
    {
        ContactsList = new List<Contact>();
        foreach (string line in File.ReadAllLines("contacts.txt"))
        {
            string[] fields = line.Split(',').Select(field => field.Trim()).ToArray();
            if (fields.Length >= 3)
                ContactsList.Add(new Contact { FirstName = fields[0], LastName = fields[1], Phones = fields.Skip(2).ToList() });
        }
    }
}

/*
 * Data holder for a contest entry's name, e-mail, phone and date-time, with an empty and a full
 * constructor.
 */
using UnityEngine;

public class Contest
{
    public string name;
    public string email;
    public string phone;
    public string dateTime;

    public Contest() { }

    public Contest(string name, string email, string phone, string dateTime){
        this.name = name;
        this.email = email;
        this.phone = phone;
        this.dateTime = dateTime;
    }
}

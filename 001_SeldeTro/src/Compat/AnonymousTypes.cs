// Compiler-made anonymous types that the obfuscated code names (aa<,>, ab<,,> ...), written
// from their use sites: read-only properties, a constructor taking them in order, and value
// equality as C# anonymous types have (they serve as GroupBy/Distinct keys).
using System.Collections.Generic;

/// <summary>Anonymous type: application ranking row: group key and summed seconds.</summary>
public sealed class aa<TAppId, TTotalDuration>
{
    public TAppId AppId { get; }
    public TTotalDuration TotalDuration { get; }
    public aa(TAppId appId, TTotalDuration totalDuration) { AppId = appId; TotalDuration = totalDuration; }
    public override bool Equals(object obj) => obj is aa<TAppId, TTotalDuration> o && EqualityComparer<TAppId>.Default.Equals(AppId, o.AppId) && EqualityComparer<TTotalDuration>.Default.Equals(TotalDuration, o.TotalDuration);
    public override int GetHashCode() { int h = 17; h = h * -1521134295 + EqualityComparer<TAppId>.Default.GetHashCode(AppId); h = h * -1521134295 + EqualityComparer<TTotalDuration>.Default.GetHashCode(TotalDuration); return h; }
    public override string ToString() => "{ " + "AppId = " + AppId + ", " + "TotalDuration = " + TotalDuration + " }";
}

/// <summary>Anonymous type: domain ranking row: domain, visit count, summed seconds.</summary>
public sealed class ab<TDomain, TVisits, TTotalDuration>
{
    public TDomain Domain { get; }
    public TVisits Visits { get; }
    public TTotalDuration TotalDuration { get; }
    public ab(TDomain domain, TVisits visits, TTotalDuration totalDuration) { Domain = domain; Visits = visits; TotalDuration = totalDuration; }
    public override bool Equals(object obj) => obj is ab<TDomain, TVisits, TTotalDuration> o && EqualityComparer<TDomain>.Default.Equals(Domain, o.Domain) && EqualityComparer<TVisits>.Default.Equals(Visits, o.Visits) && EqualityComparer<TTotalDuration>.Default.Equals(TotalDuration, o.TotalDuration);
    public override int GetHashCode() { int h = 17; h = h * -1521134295 + EqualityComparer<TDomain>.Default.GetHashCode(Domain); h = h * -1521134295 + EqualityComparer<TVisits>.Default.GetHashCode(Visits); h = h * -1521134295 + EqualityComparer<TTotalDuration>.Default.GetHashCode(TotalDuration); return h; }
    public override string ToString() => "{ " + "Domain = " + Domain + ", " + "Visits = " + Visits + ", " + "TotalDuration = " + TotalDuration + " }";
}

/// <summary>Anonymous type: top application: id and summed seconds.</summary>
public sealed class ac<TAppId, TTotalDuration>
{
    public TAppId AppId { get; }
    public TTotalDuration TotalDuration { get; }
    public ac(TAppId appId, TTotalDuration totalDuration) { AppId = appId; TotalDuration = totalDuration; }
    public override bool Equals(object obj) => obj is ac<TAppId, TTotalDuration> o && EqualityComparer<TAppId>.Default.Equals(AppId, o.AppId) && EqualityComparer<TTotalDuration>.Default.Equals(TotalDuration, o.TotalDuration);
    public override int GetHashCode() { int h = 17; h = h * -1521134295 + EqualityComparer<TAppId>.Default.GetHashCode(AppId); h = h * -1521134295 + EqualityComparer<TTotalDuration>.Default.GetHashCode(TotalDuration); return h; }
    public override string ToString() => "{ " + "AppId = " + AppId + ", " + "TotalDuration = " + TotalDuration + " }";
}

/// <summary>Anonymous type: id/label pair.</summary>
public sealed class j<TId, TName>
{
    public TId Id { get; }
    public TName Name { get; }
    public j(TId id, TName name) { Id = id; Name = name; }
    public override bool Equals(object obj) => obj is j<TId, TName> o && EqualityComparer<TId>.Default.Equals(Id, o.Id) && EqualityComparer<TName>.Default.Equals(Name, o.Name);
    public override int GetHashCode() { int h = 17; h = h * -1521134295 + EqualityComparer<TId>.Default.GetHashCode(Id); h = h * -1521134295 + EqualityComparer<TName>.Default.GetHashCode(Name); return h; }
    public override string ToString() => "{ " + "Id = " + Id + ", " + "Name = " + Name + " }";
}

/// <summary>Anonymous type: per-application day summary.</summary>
public sealed class z<TAppId, TTotalDuration, TFirstSeen, TLastSeen>
{
    public TAppId AppId { get; }
    public TTotalDuration TotalDuration { get; }
    public TFirstSeen FirstSeen { get; }
    public TLastSeen LastSeen { get; }
    public z(TAppId appId, TTotalDuration totalDuration, TFirstSeen firstSeen, TLastSeen lastSeen) { AppId = appId; TotalDuration = totalDuration; FirstSeen = firstSeen; LastSeen = lastSeen; }
    public override bool Equals(object obj) => obj is z<TAppId, TTotalDuration, TFirstSeen, TLastSeen> o && EqualityComparer<TAppId>.Default.Equals(AppId, o.AppId) && EqualityComparer<TTotalDuration>.Default.Equals(TotalDuration, o.TotalDuration) && EqualityComparer<TFirstSeen>.Default.Equals(FirstSeen, o.FirstSeen) && EqualityComparer<TLastSeen>.Default.Equals(LastSeen, o.LastSeen);
    public override int GetHashCode() { int h = 17; h = h * -1521134295 + EqualityComparer<TAppId>.Default.GetHashCode(AppId); h = h * -1521134295 + EqualityComparer<TTotalDuration>.Default.GetHashCode(TotalDuration); h = h * -1521134295 + EqualityComparer<TFirstSeen>.Default.GetHashCode(FirstSeen); h = h * -1521134295 + EqualityComparer<TLastSeen>.Default.GetHashCode(LastSeen); return h; }
    public override string ToString() => "{ " + "AppId = " + AppId + ", " + "TotalDuration = " + TotalDuration + ", " + "FirstSeen = " + FirstSeen + ", " + "LastSeen = " + LastSeen + " }";
}

/// <summary>Anonymous type: id/name pair.</summary>
public sealed class ao<TId, TName>
{
    public TId Id { get; }
    public TName Name { get; }
    public ao(TId id, TName name) { Id = id; Name = name; }
    public override bool Equals(object obj) => obj is ao<TId, TName> o && EqualityComparer<TId>.Default.Equals(Id, o.Id) && EqualityComparer<TName>.Default.Equals(Name, o.Name);
    public override int GetHashCode() { int h = 17; h = h * -1521134295 + EqualityComparer<TId>.Default.GetHashCode(Id); h = h * -1521134295 + EqualityComparer<TName>.Default.GetHashCode(Name); return h; }
    public override string ToString() => "{ " + "Id = " + Id + ", " + "Name = " + Name + " }";
}

/// <summary>Anonymous type: seconds on a date.</summary>
public sealed class ay<TSeconds, TDate>
{
    public TSeconds Seconds { get; }
    public TDate Date { get; }
    public ay(TSeconds seconds, TDate date) { Seconds = seconds; Date = date; }
    public override bool Equals(object obj) => obj is ay<TSeconds, TDate> o && EqualityComparer<TSeconds>.Default.Equals(Seconds, o.Seconds) && EqualityComparer<TDate>.Default.Equals(Date, o.Date);
    public override int GetHashCode() { int h = 17; h = h * -1521134295 + EqualityComparer<TSeconds>.Default.GetHashCode(Seconds); h = h * -1521134295 + EqualityComparer<TDate>.Default.GetHashCode(Date); return h; }
    public override string ToString() => "{ " + "Seconds = " + Seconds + ", " + "Date = " + Date + " }";
}

/// <summary>Anonymous type: export row.</summary>
public sealed class az<TName, TCategory, TSeconds, TDate>
{
    public TName Name { get; }
    public TCategory Category { get; }
    public TSeconds Seconds { get; }
    public TDate Date { get; }
    public az(TName name, TCategory category, TSeconds seconds, TDate date) { Name = name; Category = category; Seconds = seconds; Date = date; }
    public override bool Equals(object obj) => obj is az<TName, TCategory, TSeconds, TDate> o && EqualityComparer<TName>.Default.Equals(Name, o.Name) && EqualityComparer<TCategory>.Default.Equals(Category, o.Category) && EqualityComparer<TSeconds>.Default.Equals(Seconds, o.Seconds) && EqualityComparer<TDate>.Default.Equals(Date, o.Date);
    public override int GetHashCode() { int h = 17; h = h * -1521134295 + EqualityComparer<TName>.Default.GetHashCode(Name); h = h * -1521134295 + EqualityComparer<TCategory>.Default.GetHashCode(Category); h = h * -1521134295 + EqualityComparer<TSeconds>.Default.GetHashCode(Seconds); h = h * -1521134295 + EqualityComparer<TDate>.Default.GetHashCode(Date); return h; }
    public override string ToString() => "{ " + "Name = " + Name + ", " + "Category = " + Category + ", " + "Seconds = " + Seconds + ", " + "Date = " + Date + " }";
}

/// <summary>Anonymous type: export row.</summary>
public sealed class bb<TName, TSeconds, TDate>
{
    public TName Name { get; }
    public TSeconds Seconds { get; }
    public TDate Date { get; }
    public bb(TName name, TSeconds seconds, TDate date) { Name = name; Seconds = seconds; Date = date; }
    public override bool Equals(object obj) => obj is bb<TName, TSeconds, TDate> o && EqualityComparer<TName>.Default.Equals(Name, o.Name) && EqualityComparer<TSeconds>.Default.Equals(Seconds, o.Seconds) && EqualityComparer<TDate>.Default.Equals(Date, o.Date);
    public override int GetHashCode() { int h = 17; h = h * -1521134295 + EqualityComparer<TName>.Default.GetHashCode(Name); h = h * -1521134295 + EqualityComparer<TSeconds>.Default.GetHashCode(Seconds); h = h * -1521134295 + EqualityComparer<TDate>.Default.GetHashCode(Date); return h; }
    public override string ToString() => "{ " + "Name = " + Name + ", " + "Seconds = " + Seconds + ", " + "Date = " + Date + " }";
}

/// <summary>Anonymous type: export row.</summary>
public sealed class bd<TName, TCategory, TSeconds, TStart, TEnd>
{
    public TName Name { get; }
    public TCategory Category { get; }
    public TSeconds Seconds { get; }
    public TStart Start { get; }
    public TEnd End { get; }
    public bd(TName name, TCategory category, TSeconds seconds, TStart start, TEnd end) { Name = name; Category = category; Seconds = seconds; Start = start; End = end; }
    public override bool Equals(object obj) => obj is bd<TName, TCategory, TSeconds, TStart, TEnd> o && EqualityComparer<TName>.Default.Equals(Name, o.Name) && EqualityComparer<TCategory>.Default.Equals(Category, o.Category) && EqualityComparer<TSeconds>.Default.Equals(Seconds, o.Seconds) && EqualityComparer<TStart>.Default.Equals(Start, o.Start) && EqualityComparer<TEnd>.Default.Equals(End, o.End);
    public override int GetHashCode() { int h = 17; h = h * -1521134295 + EqualityComparer<TName>.Default.GetHashCode(Name); h = h * -1521134295 + EqualityComparer<TCategory>.Default.GetHashCode(Category); h = h * -1521134295 + EqualityComparer<TSeconds>.Default.GetHashCode(Seconds); h = h * -1521134295 + EqualityComparer<TStart>.Default.GetHashCode(Start); h = h * -1521134295 + EqualityComparer<TEnd>.Default.GetHashCode(End); return h; }
    public override string ToString() => "{ " + "Name = " + Name + ", " + "Category = " + Category + ", " + "Seconds = " + Seconds + ", " + "Start = " + Start + ", " + "End = " + End + " }";
}

/// <summary>Anonymous type: export row.</summary>
public sealed class be<TName, TValue, TDate>
{
    public TName Name { get; }
    public TValue Value { get; }
    public TDate Date { get; }
    public be(TName name, TValue value, TDate date) { Name = name; Value = value; Date = date; }
    public override bool Equals(object obj) => obj is be<TName, TValue, TDate> o && EqualityComparer<TName>.Default.Equals(Name, o.Name) && EqualityComparer<TValue>.Default.Equals(Value, o.Value) && EqualityComparer<TDate>.Default.Equals(Date, o.Date);
    public override int GetHashCode() { int h = 17; h = h * -1521134295 + EqualityComparer<TName>.Default.GetHashCode(Name); h = h * -1521134295 + EqualityComparer<TValue>.Default.GetHashCode(Value); h = h * -1521134295 + EqualityComparer<TDate>.Default.GetHashCode(Date); return h; }
    public override string ToString() => "{ " + "Name = " + Name + ", " + "Value = " + Value + ", " + "Date = " + Date + " }";
}

/// <summary>Anonymous type: export row.</summary>
public sealed class bf<TUser, TName, TCategory, TKind, TSeconds, TDate>
{
    public TUser User { get; }
    public TName Name { get; }
    public TCategory Category { get; }
    public TKind Kind { get; }
    public TSeconds Seconds { get; }
    public TDate Date { get; }
    public bf(TUser user, TName name, TCategory category, TKind kind, TSeconds seconds, TDate date) { User = user; Name = name; Category = category; Kind = kind; Seconds = seconds; Date = date; }
    public override bool Equals(object obj) => obj is bf<TUser, TName, TCategory, TKind, TSeconds, TDate> o && EqualityComparer<TUser>.Default.Equals(User, o.User) && EqualityComparer<TName>.Default.Equals(Name, o.Name) && EqualityComparer<TCategory>.Default.Equals(Category, o.Category) && EqualityComparer<TKind>.Default.Equals(Kind, o.Kind) && EqualityComparer<TSeconds>.Default.Equals(Seconds, o.Seconds) && EqualityComparer<TDate>.Default.Equals(Date, o.Date);
    public override int GetHashCode() { int h = 17; h = h * -1521134295 + EqualityComparer<TUser>.Default.GetHashCode(User); h = h * -1521134295 + EqualityComparer<TName>.Default.GetHashCode(Name); h = h * -1521134295 + EqualityComparer<TCategory>.Default.GetHashCode(Category); h = h * -1521134295 + EqualityComparer<TKind>.Default.GetHashCode(Kind); h = h * -1521134295 + EqualityComparer<TSeconds>.Default.GetHashCode(Seconds); h = h * -1521134295 + EqualityComparer<TDate>.Default.GetHashCode(Date); return h; }
    public override string ToString() => "{ " + "User = " + User + ", " + "Name = " + Name + ", " + "Category = " + Category + ", " + "Kind = " + Kind + ", " + "Seconds = " + Seconds + ", " + "Date = " + Date + " }";
}

/// <summary>Anonymous type: application id and summed seconds.</summary>
public sealed class bh<TAppId, TTotalDuration>
{
    public TAppId AppId { get; }
    public TTotalDuration TotalDuration { get; }
    public bh(TAppId appId, TTotalDuration totalDuration) { AppId = appId; TotalDuration = totalDuration; }
    public override bool Equals(object obj) => obj is bh<TAppId, TTotalDuration> o && EqualityComparer<TAppId>.Default.Equals(AppId, o.AppId) && EqualityComparer<TTotalDuration>.Default.Equals(TotalDuration, o.TotalDuration);
    public override int GetHashCode() { int h = 17; h = h * -1521134295 + EqualityComparer<TAppId>.Default.GetHashCode(AppId); h = h * -1521134295 + EqualityComparer<TTotalDuration>.Default.GetHashCode(TotalDuration); return h; }
    public override string ToString() => "{ " + "AppId = " + AppId + ", " + "TotalDuration = " + TotalDuration + " }";
}

/// <summary>Anonymous type: named seconds on a date.</summary>
public sealed class bj<TName, TSeconds, TDate>
{
    public TName Name { get; }
    public TSeconds Seconds { get; }
    public TDate Date { get; }
    public bj(TName name, TSeconds seconds, TDate date) { Name = name; Seconds = seconds; Date = date; }
    public override bool Equals(object obj) => obj is bj<TName, TSeconds, TDate> o && EqualityComparer<TName>.Default.Equals(Name, o.Name) && EqualityComparer<TSeconds>.Default.Equals(Seconds, o.Seconds) && EqualityComparer<TDate>.Default.Equals(Date, o.Date);
    public override int GetHashCode() { int h = 17; h = h * -1521134295 + EqualityComparer<TName>.Default.GetHashCode(Name); h = h * -1521134295 + EqualityComparer<TSeconds>.Default.GetHashCode(Seconds); h = h * -1521134295 + EqualityComparer<TDate>.Default.GetHashCode(Date); return h; }
    public override string ToString() => "{ " + "Name = " + Name + ", " + "Seconds = " + Seconds + ", " + "Date = " + Date + " }";
}

/// <summary>Anonymous type: application seconds on a date.</summary>
public sealed class bk<TAppId, TTotalDuration, TDate>
{
    public TAppId AppId { get; }
    public TTotalDuration TotalDuration { get; }
    public TDate Date { get; }
    public bk(TAppId appId, TTotalDuration totalDuration, TDate date) { AppId = appId; TotalDuration = totalDuration; Date = date; }
    public override bool Equals(object obj) => obj is bk<TAppId, TTotalDuration, TDate> o && EqualityComparer<TAppId>.Default.Equals(AppId, o.AppId) && EqualityComparer<TTotalDuration>.Default.Equals(TotalDuration, o.TotalDuration) && EqualityComparer<TDate>.Default.Equals(Date, o.Date);
    public override int GetHashCode() { int h = 17; h = h * -1521134295 + EqualityComparer<TAppId>.Default.GetHashCode(AppId); h = h * -1521134295 + EqualityComparer<TTotalDuration>.Default.GetHashCode(TotalDuration); h = h * -1521134295 + EqualityComparer<TDate>.Default.GetHashCode(Date); return h; }
    public override string ToString() => "{ " + "AppId = " + AppId + ", " + "TotalDuration = " + TotalDuration + ", " + "Date = " + Date + " }";
}

/// <summary>Anonymous type: application id and summed seconds.</summary>
public sealed class bs<TAppId, TTotalDuration>
{
    public TAppId AppId { get; }
    public TTotalDuration TotalDuration { get; }
    public bs(TAppId appId, TTotalDuration totalDuration) { AppId = appId; TotalDuration = totalDuration; }
    public override bool Equals(object obj) => obj is bs<TAppId, TTotalDuration> o && EqualityComparer<TAppId>.Default.Equals(AppId, o.AppId) && EqualityComparer<TTotalDuration>.Default.Equals(TotalDuration, o.TotalDuration);
    public override int GetHashCode() { int h = 17; h = h * -1521134295 + EqualityComparer<TAppId>.Default.GetHashCode(AppId); h = h * -1521134295 + EqualityComparer<TTotalDuration>.Default.GetHashCode(TotalDuration); return h; }
    public override string ToString() => "{ " + "AppId = " + AppId + ", " + "TotalDuration = " + TotalDuration + " }";
}

/// <summary>Anonymous type: id/name pair.</summary>
public sealed class cc<TId, TName>
{
    public TId Id { get; }
    public TName Name { get; }
    public cc(TId id, TName name) { Id = id; Name = name; }
    public override bool Equals(object obj) => obj is cc<TId, TName> o && EqualityComparer<TId>.Default.Equals(Id, o.Id) && EqualityComparer<TName>.Default.Equals(Name, o.Name);
    public override int GetHashCode() { int h = 17; h = h * -1521134295 + EqualityComparer<TId>.Default.GetHashCode(Id); h = h * -1521134295 + EqualityComparer<TName>.Default.GetHashCode(Name); return h; }
    public override string ToString() => "{ " + "Id = " + Id + ", " + "Name = " + Name + " }";
}

/// <summary>Anonymous type: domain and count.</summary>
public sealed class cd<TDomainName, TCount>
{
    public TDomainName DomainName { get; }
    public TCount Count { get; }
    public cd(TDomainName domainName, TCount count) { DomainName = domainName; Count = count; }
    public override bool Equals(object obj) => obj is cd<TDomainName, TCount> o && EqualityComparer<TDomainName>.Default.Equals(DomainName, o.DomainName) && EqualityComparer<TCount>.Default.Equals(Count, o.Count);
    public override int GetHashCode() { int h = 17; h = h * -1521134295 + EqualityComparer<TDomainName>.Default.GetHashCode(DomainName); h = h * -1521134295 + EqualityComparer<TCount>.Default.GetHashCode(Count); return h; }
    public override string ToString() => "{ " + "DomainName = " + DomainName + ", " + "Count = " + Count + " }";
}

/// <summary>Anonymous type: domain visit projection.</summary>
public sealed class cf<TDomainName, TDateandTime, TDuration>
{
    public TDomainName DomainName { get; }
    public TDateandTime DateandTime { get; }
    public TDuration Duration { get; }
    public cf(TDomainName domainName, TDateandTime dateandTime, TDuration duration) { DomainName = domainName; DateandTime = dateandTime; Duration = duration; }
    public override bool Equals(object obj) => obj is cf<TDomainName, TDateandTime, TDuration> o && EqualityComparer<TDomainName>.Default.Equals(DomainName, o.DomainName) && EqualityComparer<TDateandTime>.Default.Equals(DateandTime, o.DateandTime) && EqualityComparer<TDuration>.Default.Equals(Duration, o.Duration);
    public override int GetHashCode() { int h = 17; h = h * -1521134295 + EqualityComparer<TDomainName>.Default.GetHashCode(DomainName); h = h * -1521134295 + EqualityComparer<TDateandTime>.Default.GetHashCode(DateandTime); h = h * -1521134295 + EqualityComparer<TDuration>.Default.GetHashCode(Duration); return h; }
    public override string ToString() => "{ " + "DomainName = " + DomainName + ", " + "DateandTime = " + DateandTime + ", " + "Duration = " + Duration + " }";
}

/// <summary>Anonymous type: chart legend entry.</summary>
public sealed class cg<TLabel, TColor>
{
    public TLabel Label { get; }
    public TColor Color { get; }
    public cg(TLabel label, TColor color) { Label = label; Color = color; }
    public override bool Equals(object obj) => obj is cg<TLabel, TColor> o && EqualityComparer<TLabel>.Default.Equals(Label, o.Label) && EqualityComparer<TColor>.Default.Equals(Color, o.Color);
    public override int GetHashCode() { int h = 17; h = h * -1521134295 + EqualityComparer<TLabel>.Default.GetHashCode(Label); h = h * -1521134295 + EqualityComparer<TColor>.Default.GetHashCode(Color); return h; }
    public override string ToString() => "{ " + "Label = " + Label + ", " + "Color = " + Color + " }";
}

/// <summary>Anonymous type: domain group count.</summary>
public sealed class ci<TDomainName, TCount>
{
    public TDomainName DomainName { get; }
    public TCount Count { get; }
    public ci(TDomainName domainName, TCount count) { DomainName = domainName; Count = count; }
    public override bool Equals(object obj) => obj is ci<TDomainName, TCount> o && EqualityComparer<TDomainName>.Default.Equals(DomainName, o.DomainName) && EqualityComparer<TCount>.Default.Equals(Count, o.Count);
    public override int GetHashCode() { int h = 17; h = h * -1521134295 + EqualityComparer<TDomainName>.Default.GetHashCode(DomainName); h = h * -1521134295 + EqualityComparer<TCount>.Default.GetHashCode(Count); return h; }
    public override string ToString() => "{ " + "DomainName = " + DomainName + ", " + "Count = " + Count + " }";
}

/// <summary>Anonymous type: hourly website usage row.</summary>
public sealed class cm<THour, TDomainName, TDuration>
{
    public THour Hour { get; }
    public TDomainName DomainName { get; }
    public TDuration Duration { get; }
    public cm(THour hour, TDomainName domainName, TDuration duration) { Hour = hour; DomainName = domainName; Duration = duration; }
    public override bool Equals(object obj) => obj is cm<THour, TDomainName, TDuration> o && EqualityComparer<THour>.Default.Equals(Hour, o.Hour) && EqualityComparer<TDomainName>.Default.Equals(DomainName, o.DomainName) && EqualityComparer<TDuration>.Default.Equals(Duration, o.Duration);
    public override int GetHashCode() { int h = 17; h = h * -1521134295 + EqualityComparer<THour>.Default.GetHashCode(Hour); h = h * -1521134295 + EqualityComparer<TDomainName>.Default.GetHashCode(DomainName); h = h * -1521134295 + EqualityComparer<TDuration>.Default.GetHashCode(Duration); return h; }
    public override string ToString() => "{ " + "Hour = " + Hour + ", " + "DomainName = " + DomainName + ", " + "Duration = " + Duration + " }";
}

/// <summary>Anonymous type: per-application summary: key, summed seconds, latest timestamp.</summary>
public sealed class aj<TAppId, TDurationInSecUsage, TLatestTimestamp>
{
    public TAppId AppId { get; }
    public TDurationInSecUsage DurationInSecUsage { get; }
    public TLatestTimestamp LatestTimestamp { get; }
    public aj(TAppId appId, TDurationInSecUsage durationInSecUsage, TLatestTimestamp latestTimestamp) { AppId = appId; DurationInSecUsage = durationInSecUsage; LatestTimestamp = latestTimestamp; }
    public override bool Equals(object obj) => obj is aj<TAppId, TDurationInSecUsage, TLatestTimestamp> o && EqualityComparer<TAppId>.Default.Equals(AppId, o.AppId) && EqualityComparer<TDurationInSecUsage>.Default.Equals(DurationInSecUsage, o.DurationInSecUsage) && EqualityComparer<TLatestTimestamp>.Default.Equals(LatestTimestamp, o.LatestTimestamp);
    public override int GetHashCode() { int h = 17; h = h * -1521134295 + EqualityComparer<TAppId>.Default.GetHashCode(AppId); h = h * -1521134295 + EqualityComparer<TDurationInSecUsage>.Default.GetHashCode(DurationInSecUsage); h = h * -1521134295 + EqualityComparer<TLatestTimestamp>.Default.GetHashCode(LatestTimestamp); return h; }
    public override string ToString() => "{ " + "AppId = " + AppId + ", " + "DurationInSecUsage = " + DurationInSecUsage + ", " + "LatestTimestamp = " + LatestTimestamp + " }";
}

'' Gibt die wirklich letzte Anmeldung des Kontos im ersten Argument aus: das juengste lastLogon ueber alle
' Domaenencontroller (das Attribut wird nicht repliziert), in Ortszeit, oder "Nie".
' Wird von der Benutzersuche (BenutzerSucheDlgBox, RefreshLastLogon) gestartet, die die Ausgabe als letzte Anmeldung zeigt.
Option Explicit
Dim uebersetzer, dn, rootDSE, verbindung, befehl, rs, benutzer, wert, letzte, unten, versatz
Set uebersetzer = CreateObject("NameTranslate")
uebersetzer.Init 3, ""
uebersetzer.Set 3, CreateObject("WScript.Network").UserDomain & "\" & WScript.Arguments(0)
dn = uebersetzer.Get(1)
Set rootDSE = GetObject("LDAP://RootDSE")
Set verbindung = CreateObject("ADODB.Connection")
verbindung.Provider = "ADsDSOObject"
verbindung.Open "Active Directory Provider"
Set befehl = CreateObject("ADODB.Command")
Set befehl.ActiveConnection = verbindung
' Domaenencontroller: Computerkonten mit Bit 8192 (SERVER_TRUST_ACCOUNT) in userAccountControl
befehl.CommandText = "<LDAP://" & rootDSE.Get("defaultNamingContext") & ">;(&(objectCategory=computer)(userAccountControl:1.2.840.113556.1.4.803:=8192));dNSHostName;subtree"
Set rs = befehl.Execute
letzte = 0
On Error Resume Next
Do Until rs.EOF
    Err.Clear
    Set benutzer = GetObject("LDAP://" & rs.Fields("dNSHostName").Value & "/" & dn)
    Set wert = benutzer.Get("lastLogon")
    If Err.Number = 0 Then
        ' 64-Bit-Wert in 100 ns seit 1.1.1601 (UTC); LowPart kommt vorzeichenbehaftet
        unten = wert.LowPart
        If unten < 0 Then unten = unten + 2 ^ 32
        If wert.HighPart * 2 ^ 32 + unten > letzte Then letzte = wert.HighPart * 2 ^ 32 + unten
    End If
    rs.MoveNext
Loop
If letzte = 0 Then
    WScript.Echo "Nie"
Else
    versatz = CreateObject("WScript.Shell").RegRead("HKLM\System\CurrentControlSet\Control\TimeZoneInformation\ActiveTimeBias")
    WScript.Echo CStr(DateAdd("n", -versatz, #1/1/1601# + letzte / 864000000000))
End If

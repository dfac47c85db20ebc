'' Listet die Benutzerkonten der Domaene in die Datei im ersten Argument (ANSI), eine Zeile je Konto:
' <Konto>||<Anzeigename>||enabled oder ||disabled. Wird beim Start von AdminsRobot (CreateDomainUserList) mit
' %APPDATA%\AdminsRobot\temp\DomainUsers.txt gestartet; die Benutzersuche liest die Datei.
Option Explicit
Dim fso, datei, rootDSE, verbindung, befehl, rs, zustand
Set fso = CreateObject("Scripting.FileSystemObject")
Set datei = fso.CreateTextFile(WScript.Arguments(0), True, False)
Set rootDSE = GetObject("LDAP://RootDSE")
Set verbindung = CreateObject("ADODB.Connection")
verbindung.Provider = "ADsDSOObject"
verbindung.Open "Active Directory Provider"
Set befehl = CreateObject("ADODB.Command")
Set befehl.ActiveConnection = verbindung
befehl.Properties("Page Size") = 1000
befehl.CommandText = "<LDAP://" & rootDSE.Get("defaultNamingContext") & ">;(&(objectCategory=person)(objectClass=user));sAMAccountName,displayName,userAccountControl;subtree"
Set rs = befehl.Execute
Do Until rs.EOF
    ' Bit 2 von userAccountControl: Konto deaktiviert
    If rs.Fields("userAccountControl").Value And 2 Then
        zustand = "disabled"
    Else
        zustand = "enabled"
    End If
    datei.WriteLine rs.Fields("sAMAccountName").Value & "||" & rs.Fields("displayName").Value & "||" & zustand
    rs.MoveNext
Loop
datei.Close

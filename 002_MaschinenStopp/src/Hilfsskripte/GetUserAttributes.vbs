'' Gibt die gesetzten Verzeichnisattribute des Kontos im ersten Argument aus, eine Zeile "<Name>: <Wert>" je Wert.
' Wird von der Benutzersuche (BenutzerSucheDlgBox, GetAttributes) gestartet, die jede Zeile in die Details uebernimmt.
' Binaere Werte und Objekte (z. B. Zeitstempel als grosse Zahl) werden uebergangen.
Option Explicit
Dim uebersetzer, benutzer, klasse, liste, attribut, werte, wert
Set uebersetzer = CreateObject("NameTranslate")
' 3 = globaler Katalog bzw. Name im Format Domaene\Konto, 1 = Distinguished Name
uebersetzer.Init 3, ""
uebersetzer.Set 3, CreateObject("WScript.Network").UserDomain & "\" & WScript.Arguments(0)
Set benutzer = GetObject("LDAP://" & uebersetzer.Get(1))
Set klasse = GetObject(benutzer.Schema)
On Error Resume Next
For Each liste In Array(klasse.MandatoryProperties, klasse.OptionalProperties)
    For Each attribut In liste
        Err.Clear
        werte = benutzer.GetEx(attribut)
        If Err.Number = 0 Then
            For Each wert In werte
                If Not IsObject(wert) And Not IsArray(wert) Then WScript.Echo attribut & ": " & wert
            Next
        End If
    Next
Next

@echo off
rem Ersteinrichtung von AdminsRobot, wird beim ersten Start und bei fehlendem ArShare\PortCheck.exe aus dem Programmordner gestartet.
rem Legt die Freigabe ArShare mit dem Ordner Files (Skripte der Aktionen) und PortCheck.exe an
rem und die Aktionsfavoriten mit dem Favoriten "Standard".
if not exist "%~dp0ArShare\Files" mkdir "%~dp0ArShare\Files"
copy /y "%~dp0PortCheck.exe" "%~dp0ArShare\PortCheck.exe" >nul
if not exist "%APPDATA%\AdminsRobot\ActionFavorites.cfg" echo :Standard> "%APPDATA%\AdminsRobot\ActionFavorites.cfg"

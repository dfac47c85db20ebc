@echo off
rem Ersteinrichtung von AdminsRobot, wird beim ersten Start und bei fehlendem ArShare\PortCheck.exe aus dem Programmordner gestartet.
rem Legt die Freigabe ArShare mit dem Ordner Files (Skripte der Aktionen) und PortCheck.exe an
rem sowie die mitgelieferten Aktionen (*.ar aus dem Programmordner, vorhandene bleiben) und die Aktionsfavoriten
rem mit dem Favoriten "Standard", der diese Aktionen listet.
if not exist "%~dp0ArShare\Files" mkdir "%~dp0ArShare\Files"
copy /y "%~dp0PortCheck.exe" "%~dp0ArShare\PortCheck.exe" >nul
for %%f in ("%~dp0*.ar") do if not exist "%APPDATA%\AdminsRobot\Actions\%%~nxf" copy "%%f" "%APPDATA%\AdminsRobot\Actions\" >nul
if not exist "%APPDATA%\AdminsRobot\ActionFavorites.cfg" (
    echo :Standard
    echo PingTool
    echo PingTool - alle Objekte entfernen
    echo AdminsRobot-Task erstellen
) > "%APPDATA%\AdminsRobot\ActionFavorites.cfg"

@echo off
rem Loest den Namen der IP-Adresse %1 auf. Wird von der Discovery (discoverdlgbox, DiscoverDevices) je IP gestartet.
rem Schreibt den Namen ohne Domaene (leer, wenn es keinen gibt) in %APPDATA%\AdminsRobot\temp\Discover\(IP-Adresse); der Dialog liest die letzte Zeile
rem und loescht die Datei. Erst fertig schreiben, dann verschieben, damit der Dialog keine halbe Datei liest.
setlocal
set name=
for /f "tokens=2 delims=:. " %%n in ('nslookup %1 2^>nul ^| find "Name:"') do set name=%%n
>"%TEMP%\GetHostname_%1.txt" echo.%name%
move /y "%TEMP%\GetHostname_%1.txt" "%APPDATA%\AdminsRobot\temp\Discover\%1" >nul

viewer = src/bin/Microsoft.ReportViewer.WebForms.dll
src/bin/Remittance.dll: src/*.cs $(viewer)
	mcs -t:library -r:System.Web -r:System.Web.Services -r:System.Data -r:System.Configuration -r:$(viewer) -out:$@ src/*.cs
$(viewer): stubs/ReportViewer.cs
	mkdir -p src/bin
	mcs -t:library -r:System.Web -out:$@ $<
run: src/bin/Remittance.dll
	python3 stubs/sqlserver.py src/App_Data/Spar.sql tests/records.sql & fastcgi-mono-server4 --applications=/:src,/ReportServer:stubs/ReportServer --socket=tcp:127.0.0.1:9000 & nginx -p . -c nginx.conf
test: src/bin/Remittance.dll
	bash tests/run

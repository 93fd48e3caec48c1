STUBS = obj/utopiat.Host.dll obj/Produire.Core.dll obj/Produire.WinControl.dll

bin/汎用.exe: src/Application.cs obj/汎用.PApplication.resources src/汎用.rdrx
	mkdir -p bin
	mcs -t:winexe -out:$@ -r:System.Windows.Forms -r:obj/Produire.Core.dll src/Application.cs \
	  -resource:obj/汎用.PApplication.resources -resource:src/汎用.rdrx,汎用.汎用.rdrx

obj/汎用.PApplication.resources: src/汎用.PApplication.resx $(STUBS)
	resgen src/汎用.PApplication.resx $@

obj/%.dll: stubs/%.cs
	mkdir -p obj
	mcs -t:library -out:$@ $<

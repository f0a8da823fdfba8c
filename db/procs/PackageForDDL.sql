SELECT PackageName, PackageId FROM Package ORDER BY PackageId;
